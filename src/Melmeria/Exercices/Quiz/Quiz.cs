/*
 * Loads the questions of the quiz named Name from StreamingAssets/Exercices/Quiz.xml at Start, and
 * shows them one at a time on Interface. Each checkbox state is checked against its answer's
 * correctness. NextQuestion takes two presses: the first correct press shows justifications and
 * the second advances. After the last question, Succes becomes true, the interface closes and
 * ReferringExercice.EndQuiz is called.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Melmeria.Exercices.Quiz
{
    public class Quiz : MonoBehaviour
    {
        /// <summary>
        /// A static file name, so every quiz reads the same file.
        /// </summary>
        public static string QuizXml = "Quiz.xml";

        public string Name = "Quiz";
        public int NumberOfGoodAnswersNeeded = 1;

        [Header("Interface")] public GameObject Interface;
        public TextMeshPro QuestionText;
        public List<TextMeshPro> AnswersText;
        public List<Checkbox> AnswerCheckbox;
        public GameObject WrongAnswerText;

        [Header("Exercice")] public Exercice ReferringExercice;

        private List<Question> questions;
        private int currentQuestionIndex;
        private Question currentQuestion;

        private bool goodAnswer;
        public bool Succes { get; private set; }

        public void StartQuiz()
        {
            Interface.GetComponent<ApparitionInterface>().Open();
            currentQuestionIndex = 0;
            // Needs the questions loaded by Start; an empty list makes this index throw.
            currentQuestion = questions[currentQuestionIndex];
            AnswerCheckbox.ForEach(a => a.Uncheck());
            fillTexts();
        }

        public void NextQuestion()
        {
            // NO clickOnAnswer => Not advancing
            // With clickOnAnswer => wright answer? if true AND goodAnswer = false => just print the answer
            // but if true AND goodAnswer = true => continue to the next question

            bool isChecked = validateAnswer();
            // do not continue if the state is incorrect
            if (!isChecked)
            {
                // On a wrong answer the view stays on the same question and goodAnswer keeps its
                // value.
                WrongAnswerText.SetActive(true);
                WrongAnswerText.GetComponent<TextMeshPro>().text = "Mauvaise réponse";
                WrongAnswerText.GetComponent<TextMeshPro>().color = Color.red;
            }
            else if (isChecked && goodAnswer)
            {
                // The second correct press clears the flag, moves on and unchecks every box for
                // the next question.
                goodAnswer = false;
                currentQuestionIndex++;
                AnswerCheckbox.ForEach(a => a.Uncheck());
                if (currentQuestionIndex < questions.Count)
                {
                    currentQuestion = questions[currentQuestionIndex];
                    fillTexts();
                }
                else
                {
                    // The only place Succes is set, so a quiz succeeds only by reaching its end;
                    // wrong answers just block progress.
                    Succes = true;
                    Interface.GetComponent<ApparitionInterface>().Close();
                    ReferringExercice.EndQuiz(Succes);
                }
            }
            else
            {
                // The first correct press reveals justifications; the next correct press advances.
                goodAnswer = true;
                FillJustifications();
            }
        }

        /// <summary>
        /// Toggles the answer's own selection flag, which Question.Succes reads. validateAnswer
        /// reads the checkbox states instead.
        /// </summary>
        public void CheckAnswer(int index)
        {
            if (currentQuestion.Answers[index].IsSelected)
                currentQuestion.Answers[index].Unselect();
            else
            {
                currentQuestion.Answers[index].Select();
            }
        }

        private bool validateAnswer()
        {
            for (int i = 0; i < currentQuestion.Answers.Count; i++)
            {
                // Needs an exact match: each box must be checked exactly when its answer is
                // correct. With correct answers 1 and 3, checking only 1 fails.
                if (AnswerCheckbox[i].State != currentQuestion.Answers[i].IsGoodAnswer)
                    return false;
            }

            return true;
        }

        private void fillTexts()
        {
            WrongAnswerText.SetActive(false);
            QuestionText.text = currentQuestion.Content;
            for (int i = 0; i < AnswersText.Count; i++)
            {
                // Answer rows beyond the current question's answer count are hidden.
                if (currentQuestion.Answers.Count > i)
                {
                    AnswersText[i].transform.parent.gameObject.SetActive(true);
                    AnswersText[i].text = currentQuestion.Answers[i].Content;
                }
                else
                {
                    AnswersText[i].transform.parent.gameObject.SetActive(false);
                }
            }
        }

        private void FillJustifications()
        {
            WrongAnswerText.SetActive(true);
            WrongAnswerText.GetComponent<TextMeshPro>().text = "Bonne réponse";
            WrongAnswerText.GetComponent<TextMeshPro>().color = Color.green;
            for (int i = 0; i < currentQuestion.Answers.Count; i++)
            {
                TextMeshPro txt = AnswersText[i];
                // Appends the justification to the shown text; fillTexts rewrites these texts for
                // the next question.
                txt.text += "   " + currentQuestion.Answers[i].Justification;
            }
        }

        /********************/
        /* XML Loading part */
        /********************/

        private void loadQuiz()
        {
            // First throws when no quiz element has a matching name. The questions are ordered by
            // their num attribute as text, which puts "10" before "2", so loadQuestions sorts them
            // again by number.
            string path = System.IO.Path.Combine(Application.dataPath + "/StreamingAssets/Exercices/", QuizXml);

            // Load the quiz xml
            XElement quizXml = XElement.Load(path);

            // Pick the desired quiz with its name
            XElement quiz = quizXml.Elements("quiz")
                .Where(qzz => qzz.Attribute("name").Value == Name)
                .First();

            // Retrieve all question nodes
            IOrderedEnumerable<XElement> questions = quiz.Elements("question")
                .OrderBy(question => question.Attribute("num").Value);

            // Fill the questions
            loadQuestions(questions);
        }

        private void loadQuestions(IEnumerable<XElement> questions)
        {
            // Clearing first makes a reload replace the questions instead of adding to them.
            this.questions.Clear();

            foreach (XElement question in questions)
            {
                // Load answers
                List<Answer> answers = loadAnswers(question);

                // Add a new questions with parameters given by the xml file
                this.questions.Add(new Question(
                    question.Attribute("name").Value,
                    question.Element("content").Value,
                    int.Parse(question.Attribute("num").Value),
                    int.Parse(question.Attribute("maxOfSelectableAnswers").Value),
                    int.Parse(question.Attribute("minRequiredAnswers").Value),
                    answers
                ));
            }

            this.questions.Sort((a, b) => a.Num.CompareTo(b.Num));
        }

        private List<Answer> loadAnswers(XElement question)
        {
            List<Answer> answers = new List<Answer>();
            IEnumerable<XElement> answerXmlElements = question.Elements("answer");

            foreach (XElement answerXml in answerXmlElements)
            {
                string justification = string.Empty;
                // The justification is optional and stays an empty string when absent.
                if (answerXml.Elements("justification").Any())
                    justification = answerXml.Element("justification").Value;

                // Convert.ToBoolean accepts "true" or "false" in any case; other text throws a
                // FormatException.
                Answer answer =
                    new Answer(
                        answerXml.Element("content").Value,
                        justification,
                        int.Parse(answerXml.Attribute("num").Value),
                        System.Convert.ToBoolean(answerXml.Attribute("isGoodAnswer").Value)
                    );

                answers.Add(answer);
            }

            // Sorting by num keeps the answer indices in line with the checkbox and text rows.
            answers.Sort((a, b) => a.Num.CompareTo(b.Num));

            return answers;
        }

        ////////////////////

        ////////////////////////////////
        /* Main MonoBehaviour methods */
        ////////////////////////////////
        // Use this for initialization
        void Awake()
        {
            // Created in Awake so the list exists before Start loads into it.
            questions = new List<Question>();
        }

        // Use this for initialization
        void Start()
        {
            // The quiz is only loaded here; its exercise opens it once every step is done.
            loadQuiz();
        }

        ///////////////////
    }
}
