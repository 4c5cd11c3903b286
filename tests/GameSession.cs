using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GTA;
using GTA5;
using Xunit;

// Every test changes the working directory and the host's one game, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DrivingModes.Tests
{
    /// <summary>
    /// One game in a fresh game folder, with DrivingModes started by the stand-in host and played through its
    /// commands.
    /// </summary>
    public abstract class GameSession : IDisposable
    {
        protected const string Lists = @"scripts\DrivingModes\VehicleLists\";
        private readonly string previousDirectory = Environment.CurrentDirectory;
        private readonly StringWriter output = new StringWriter();
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "DrivingModes." + Guid.NewGuid().ToString("N"));

        protected GameSession()
        {
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
            File.WriteAllText(Lists + "SpecialVehicles.cfg", "");
            Start();
        }

        protected void Start()
        {
            Host.Out = output;
            Host.Start(new[] { typeof(global::DrivingModes.DrivingModes) });
        }

        // Runs the commands and gives back what the game printed meanwhile.
        protected string Play(params string[] commands)
        {
            output.GetStringBuilder().Clear();
            foreach (string command in commands)
            {
                Host.Execute(command);
            }
            return output.ToString();
        }

        // Moves the highlight down to the row that starts with the text and presses Enter on it.
        protected string Choose(string row)
        {
            for (int i = 0; i < 25 && !Play("show menu").Contains("> " + row); i++)
            {
                Play("press Down");
            }
            Assert.Contains("> " + row, Play("show menu"));
            return Play("press Return");
        }

        protected void OpenMenu(string submenu = null)
        {
            if (!Play("show menu").Contains("Drive Handling - Adjust your settings!"))
            {
                Play("press F10");
            }
            if (submenu != null)
            {
                Choose(submenu);
            }
        }

        // Gets into the vehicle, lets the game settle and adds it through the main menu.
        protected void AddVehicle(int hash)
        {
            Play("enter " + hash, "run 60");
            OpenMenu();
            Choose("Add Current Vehicle to List");
            Play("press Escape");
        }

        protected static float Setting(string file, string section, string key) =>
            ScriptSettings.Load(file).GetValue(section, key, float.NaN);

        // A number the game printed after the label, such as "max speed 29.0576".
        protected static float Number(string text, string label) =>
            float.Parse(Regex.Match(text, Regex.Escape(label) + @":? ?(-?[0-9.]+)").Groups[1].Value, CultureInfo.InvariantCulture);

        // The overlay row drawn in the selected colour.
        protected string SelectedMode() =>
            Regex.Match(Play("show hud"), "text \"([^\"]+)\"[^\\n]*colour 255,0,0,255").Groups[1].Value;

        public void Dispose()
        {
            Environment.CurrentDirectory = previousDirectory;
            Directory.Delete(Folder, true);
        }
    }
}
