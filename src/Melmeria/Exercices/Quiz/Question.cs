/*
 * Holds one quiz question with its ordered answers and selection limits. Succes counts the answers
 * that are both correct and selected, and compares that count with MinRequiredAnswers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Melmeria.Exercices.Quiz
{
    public class Question : MonoBehaviour
    {
        private bool succes;

        public Question(string name, string content, int num, int maxAnswer, int minAnswer, List<Answer> answers)
        {
            // A maximum below the minimum is raised to the minimum; for example, max 1 with min 2
            // gives 2.
            if (maxAnswer < minAnswer)
                maxAnswer = minAnswer;

            Name = name;
            Content = content;
            Num = num;
            MaxOfSelectableAnswer = maxAnswer;
            MinRequiredAnswers = minAnswer;
            Answers = answers;
            succes = false;
        }

        public string Name { get; private set; }
        public string Content { get; private set; }
        public int Num { get; private set; }
        public List<Answer> Answers { get; private set; }
        public int MaxOfSelectableAnswer { get; private set; }
        public int MinRequiredAnswers { get; private set; }

        public bool Succes
        {
            get
            {
                int count = 0;
                foreach (Answer answer in Answers)
                {
                    if (answer.IsGoodAnswer && answer.IsSelected)
                    {
                        count++;
                    }
                }

                // For example, with three correct answers and a minimum of 2, selecting two of
                // them gives true. Selected wrong answers do not lower the count.
                if (count >= MinRequiredAnswers)
                {
                    succes = true;
                }
                else
                {
                    succes = false;
                }


                return succes;
            }
        }
    }
}
