/*
 * Checks that a hand resting on a quiz checkbox flips its state only once, and that moving away
 * and coming back flips it again.
 */
using Xunit;

namespace Tests
{
    public class TouchTests
    {
        [Fact]
        public void CatchPointTogglesACheckboxOnceEachTimeItComesOnIt()
        {
            var play = new Play();
            play.Do("send FaceBielleManivelle hideElements", "wait 0.1", "send Quiz StartQuiz", "wait 0.6", "hand right to Reponse2/Checkbox", "wait 0.5");
            Assert.True(Play.Get<Checkbox>("Reponse2/Checkbox").State);
            play.Do("hand right by 0 0 -0.4", "wait 0.1", "hand right to Reponse2/Checkbox", "wait 0.1");
            Assert.False(Play.Get<Checkbox>("Reponse2/Checkbox").State);
        }
    }
}
