using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Tests
{
    /// <summary>
    /// Runs the start program as a player does: a child process with its own PlayerPrefs file, fed typed commands.
    /// </summary>
    public class Session
    {
        public readonly string Prefs = Path.Combine(Path.GetTempPath(), $"prefs-{Guid.NewGuid()}.json");
        /// <summary>The screens printed: the loading screen, the menu, then one a command.</summary>
        public string[] Screens;
        public string Log;

        public Session Play(params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "play.dll"));
            start.ArgumentList.Add(Prefs);
            using var process = Process.Start(start);
            var log = process.StandardError.ReadToEndAsync();
            foreach (var command in commands.Append("quit"))
                process.StandardInput.WriteLine(command);
            process.StandardInput.Close();
            Screens = Regex.Split(process.StandardOutput.ReadToEnd(), "^== ", RegexOptions.Multiline).Skip(1).ToArray();
            process.WaitForExit();
            Log = log.Result;
            return this;
        }

        public string Last => Screens[^1];

        /// <summary>The screen after the command at this index in the last Play.</summary>
        public string After(int command) => Screens[command + 2];

        /// <summary>Commands from the menu's start screen to the game at level 1.</summary>
        public static readonly string[] ToLevel1 = { "click Start", "click SelectCarBtn", "click Level 1", "wait 1" };
    }
}
