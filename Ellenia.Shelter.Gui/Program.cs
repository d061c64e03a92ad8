/*
 * Entry point that creates and runs the WPF App on an STA thread.
 */
using System;
using System.IO;
using Ellenia.Shelter.Services.Model;
using Ellenia.Core.Services.Model;

namespace Ellenia.Shelter.Gui
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // Relative paths then resolve against the executable's folder, not the launch folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            ConfigurationFileChanger fileChanger = new ConfigurationFileChanger(null, null);

            App app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
