using Melmeria.Crankrod;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CrankRodTests
    {
        [Fact]
        public void TableHasThePistonAtBothDeadCentres()
        {
            var play = new Play();
            play.Do("wait 0.5");
            var kinematic = Play.Get<Kinematic>("DataInterface");
            kinematic.UpdateTables(DataUpdateType.SpreadSheet);
            Assert.Equal(300f, kinematic.GetMovementTableValueAt(0), 3);
            Assert.Equal(120f, kinematic.GetMovementTableValueAt(5), 3);
            Assert.Equal(1.5f, kinematic.GetTimeTableValueAt(5), 4);
        }
    }
}
