using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

namespace DrivingModes.Tests
{
    public class CameraTests : GameSession
    {
        public CameraTests()
        {
            AddVehicle(4242);
        }

        private string Camera() => Play("show cam");

        [Fact]
        public void CameraKeyCyclesFirstPersonBonnetThirdPersonAndBackToTheGame()
        {
            Assert.Contains("gameplay camera", Camera());

            // The camera key steps through first person, bonnet and third person, then hands back
            // to the game's camera on the fourth press.
            Play("press D9");
            Assert.Contains("scripted camera position (-0.400, -0.170, 1.120) rotation (-5.020, 0.000, 0.000) fov 50.00", Camera());
            Play("press D9");
            Assert.Contains("scripted camera position (0.000, 0.000, 0.860) rotation (0.000, 0.000, 0.000) fov 50.00", Camera());
            Play("press D9");
            // Only the third-person pitch is matched loosely, as -16 followed by any decimals.
            Assert.Matches(@"scripted camera position \(0.000, -5.500, 1.600\) rotation \(-16\.\d+, 0.000, 0.000\)", Camera());
            Play("press D9");
            Assert.Contains("gameplay camera", Camera());
        }

        [Fact]
        public void OnAGamepadTheModifierWithTheCameraButtonSwitchesTheCamera()
        {
            // The horn button switches the camera only while the weapon-select button is held as
            // the modifier.
            Play("input gamepad", "hold VehicleSelectNextWeapon", "press VehicleHorn", "release");
            Assert.Contains("scripted camera position (-0.400, -0.170, 1.120)", Camera());
        }

        [Fact]
        public void LookInputTurnsTheFirstPersonViewAndItComesBackToCentre()
        {
            // Half-strength look input held for two frames turns the view by 7 degrees on each
            // axis: pitch goes from -5.020 to 1.980 and heading goes to -7.000. With the input
            // back at zero, the view stays there.
            Play("press D9", "look 0.5 -0.5", "run 2", "look 0 0");
            Assert.Contains("rotation (1.980, 0.000, -7.000)", Camera());

            Play("run 90");
            Assert.Contains("rotation (1.980, 0.000, -7.000)", Camera());
            // The turned view holds through 90 idle frames. Within 100 more, it is back at its
            // resting pitch of -5.02 and heading 0.
            Play("run 100");
            Match rotation = Regex.Match(Camera(), @"rotation \((\S+), 0.000, (\S+)\)");
            Assert.Equal(-5.02f, float.Parse(rotation.Groups[1].Value.TrimEnd(','), CultureInfo.InvariantCulture), 2);
            Assert.Equal(0f, float.Parse(rotation.Groups[2].Value, CultureInfo.InvariantCulture), 2);
        }

        [Fact]
        public void LookingBehindOrAimingHandsTheViewBackToTheGame()
        {
            Play("press D9");
            Assert.Contains("gameplay camera", Play("hold VehicleLookBehind", "run 2", "show cam"));
            // Three frames after letting go, the game's camera still shows. Ten more frames bring
            // the scripted camera back.
            Assert.Contains("gameplay camera", Play("release", "run 3", "show cam"));
            Assert.Contains("scripted camera", Play("run 10", "show cam"));

            // Two more presses move on to third person, where holding aim also gives the view
            // back, this time for as long as aim is held.
            Play("press D9", "press D9");
            Assert.Contains("gameplay camera", Play("hold VehicleAim", "run 1", "show cam"));
            Assert.Contains("scripted camera", Play("release", "run 1", "show cam"));
        }

        [Fact]
        public void TheGamesFirstPersonViewStandsAsideWhileACustomCameraIsOn()
        {
            // The game's own view mode is 4 after three presses of its camera button. A custom
            // camera sets it to 0, and completing the cycle puts 4 back.
            Play("press NextCamera", "press NextCamera", "press NextCamera");
            Assert.Contains("vehicle view mode 4", Camera());

            Play("press D9");
            Assert.Contains("vehicle view mode 0", Camera());
            Play("press D9", "press D9", "press D9");
            Assert.Contains("vehicle view mode 4", Camera());
        }
    }
}
