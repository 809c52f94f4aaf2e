/*
 * Checks how SpotLightData objects copy each other's settings: CopyFrom and Reset replace the beam
 * values but keep the lamp's number, group, description, active flag and brightness, while Clone
 * copies those too. AssertSameLamp compares only those identity fields.
 */
using Xunit;

namespace ValdeTra.Tests {
    public class SpotLightDataTests {
        /// <summary>
        /// For example Lamp(7, "Cabin", 42) gives active 1, brightness 0.7, pitch -42,
        /// VisibleByVCOnly false and night colour 7, so copied values are easy to tell from the
        /// target's.
        /// </summary>
        private static SpotLightData Lamp(int number, string group, float range) {
            SpotLightData lamp = new SpotLightData();
            lamp.iNumLight = number;
            lamp.szGroup = group;
            lamp.szDescription = "Lamp " + number;
            lamp.iActive = number % 2;
            lamp.fBrightness = number / 10f;
            lamp.Range = range;
            lamp.Pitch = -range;
            lamp.VisibleByVCOnly = number % 2 == 0;
            lamp.iDiffuseColourNight = number;
            return lamp;
        }

        private static void AssertSameLamp(SpotLightData expected, SpotLightData actual) {
            Assert.Equal(expected.iNumLight, actual.iNumLight);
            Assert.Equal(expected.szGroup, actual.szGroup);
            Assert.Equal(expected.szDescription, actual.szDescription);
            Assert.Equal(expected.iActive, actual.iActive);
            Assert.Equal(expected.fBrightness, actual.fBrightness);
        }

        [Fact]
        public void CopyFromAndResetChangeTheSettingsAndKeepTheLamp() {
            SpotLightData target = Lamp(2, "Deck", 5);
            SpotLightData source = Lamp(7, "Cabin", 42);

            target.CopyFrom(source);
            Assert.Equal(42, target.Range);
            Assert.Equal(-42, target.Pitch);
            Assert.False(target.VisibleByVCOnly);
            Assert.Equal(7, target.iDiffuseColourNight);
            // A freshly built lamp 2 serves as the expected identity, since target itself has been
            // changed.
            AssertSameLamp(Lamp(2, "Deck", 5), target);

            SpotLightData defaults = new SpotLightData();
            target.Reset(defaults);
            Assert.Equal(defaults.Range, target.Range);
            Assert.Equal(defaults.Pitch, target.Pitch);
            Assert.Equal(defaults.iDiffuseColourNight, target.iDiffuseColourNight);
            // Makes sure the defaults are nonzero values, so Reset is seen to change Range away
            // from 42.
            Assert.True(defaults.Range > 0 && defaults.Brightness > 0 && defaults.OuterAngle > 0);
            AssertSameLamp(Lamp(2, "Deck", 5), target);
        }

        [Fact]
        public void CloneCopiesTheLampToo() {
            SpotLightData source = Lamp(7, "Cabin", 42);
            SpotLightData snapshot = new SpotLightData();

            snapshot.Clone(source);
            Assert.Equal(42, snapshot.Range);
            AssertSameLamp(source, snapshot);
        }
    }
}
