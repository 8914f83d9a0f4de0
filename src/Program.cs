using System;
using System.Windows.Forms;

namespace StyleBuilderUI
{
    public static class Program
    {
        /// <summary>
        /// Starts the program with one stroke collection per folder named on the command line.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            style_maker.StyleMakerApp core = new style_maker.StyleMakerApp(args);
            Application.Run(new MainWindow(core, new ApplicationController(core)));
        }
    }
}
