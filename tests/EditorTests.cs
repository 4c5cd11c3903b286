/*
 * Checks the HUD and Camera editor submenus: stepping values, keeping them within bounds, saving
 * them to their ini files, and resetting them to defaults. HUD settings go to
 * scripts\DrivingModes\HUD.ini. Camera settings go to the listed vehicle's own ini, in a section
 * named after the camera. Both editors refuse to act for a vehicle that isn't listed.
 */
using System.IO;
using Xunit;

namespace DrivingModes.Tests
{
    public class EditorTests : GameSession
    {
        private const string Hud = @"scripts\DrivingModes\HUD.ini";

        [Fact]
        public void HudEditorMovesTheOverlaySavesItAndResetsIt()
        {
            OpenMenu("HUD Editor");
            // A plain Right step moves the background by 0.0001, from 0.1897008 to 0.1898008, and
            // the overlay is redrawn there at once.
            Play("press Right");
            Assert.Contains("> Background X Position: 0.1898008", Play("show menu"));
            Assert.Contains("rect x 0.1898", Play("show hud"));

            Assert.Contains("HUD Settings Saved!", Choose("Save Changes"));
            Assert.Equal(0.1898008f, Setting(Hud, "HUD", "Background X Position"), 6);

            // The reset writes the default 0.1897008 back to HUD.ini and redraws the overlay at
            // it.
            Assert.Contains("Default HUD Settings Set!", Choose("Reset to Default HUD Settings"));
            Assert.Equal(0.1897008f, Setting(Hud, "HUD", "Background X Position"), 6);
            Assert.Contains("rect x 0.1897", Play("show hud"));
        }

        [Fact]
        public void HudFontTypeStaysWithinZeroToTen()
        {
            OpenMenu("HUD Editor");
            Choose("Font Type");

            // Twenty steps up stop at 10, and two hundred steps down stop at 0. The overlay is
            // then drawn with font 0.
            Play("press Right 20");
            Assert.Contains("> Font Type: 10", Play("show menu"));
            Play("press Left 200");
            Assert.Contains("> Font Type: 0", Play("show menu"));
            Assert.Contains("font 0 ", Play("show hud"));
        }

        [Fact]
        public void LeavingTheHudEditorRereadsHudIni()
        {
            OpenMenu("HUD Editor");
            // A Shift step moves the background by 0.01, to 0.1997, without saving.
            Play("press ShiftKey+Right");
            Assert.Contains("rect x 0.1997", Play("show hud"));

            // Back returns to the main menu with the HUD Editor row highlighted, and Return
            // reopens it. Reading HUD.ini again drops the unsaved 0.1997.
            Play("press Back", "press Return");
            Assert.Contains("rect x 0.1897", Play("show hud"));
        }

        [Fact]
        public void CameraEditorSwitchesEditsSavesAndResetsTheCurrentCamera()
        {
            AddVehicle(4242);
            OpenMenu("Camera Editor");
            // The first choice switches to the first-person camera and the second to the bonnet
            // camera.
            Choose("Current Camera");
            Choose("Current Camera");
            Assert.Contains("Current Camera: Bonnet Camera", Play("show menu"));

            Choose("Camera FOV");
            // A plain step raises the FOV by 0.01, from 50 to 50.01.
            Play("press Right");
            Assert.Contains("> Camera FOV: 50.01", Play("show menu"));
            Assert.Contains("Camera Settings Saved!", Choose("Save Changes"));
            Assert.Equal(50.01f, Setting(Lists + "4242.ini", "Bonnet Camera", "FOV"), 3);

            Assert.Contains("Default Camera Settings Set!", Choose("Reset to Default Camera Settings"));
            Assert.Equal(50f, Setting(Lists + "4242.ini", "Bonnet Camera", "FOV"), 3);
            // The reset restores the bonnet camera's default FOV of 50 and height of 0.86, the
            // same position the camera tests expect.
            Assert.Equal(0.86f, Setting(Lists + "4242.ini", "Bonnet Camera", "Z Position"), 3);
        }

        [Fact]
        public void CameraEditorNeedsAListedVehicle()
        {
            Play("enter 99", "run 2");
            OpenMenu("Camera Editor");

            Assert.Contains("No settings files exists, please add vehicle to list first", Choose("Current Camera"));
            Assert.Contains("No settings files exists, please add vehicle to list first", Choose("Save Changes"));
            // The refusal leaves no ini file behind for vehicle 99.
            Assert.False(File.Exists(Lists + "99.ini"));
        }
    }
}
