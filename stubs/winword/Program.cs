// Stand-in for the Word program (winword.exe), which cannot be had here: the application that
// Windows opens .docx files with. It holds the document named on its command line open in a
// window until the window is closed; its Save button writes the document (a line is added).
//   winword.exe /r          registers itself for .docx (HKCR) and as Word 15 (Word.Application\CurVer)
//   winword.exe /u          removes that registration
//   winword.exe [/n|/dde] "<file>"   opens the file
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace WinWordStandIn
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string self = typeof(Program).Assembly.Location;
            if (args.Length == 1 && args[0] == "/r")
            {
                Registry.ClassesRoot.CreateSubKey(".docx").SetValue("", "Word.Document.12");
                Registry.ClassesRoot.CreateSubKey(@"Word.Document.12\shell\Open\command").SetValue("", "\"" + self + "\" /n \"%1\"");
                Registry.ClassesRoot.CreateSubKey(@"Word.Application\CurVer").SetValue("", "Word.Application.15");
                return 0;
            }
            if (args.Length == 1 && args[0] == "/u")
            {
                Registry.ClassesRoot.DeleteSubKeyTree(".docx", false);
                Registry.ClassesRoot.DeleteSubKeyTree("Word.Document.12", false);
                Registry.ClassesRoot.DeleteSubKeyTree(@"Word.Application\CurVer", false);
                return 0;
            }
            string file = args.Length > 0 ? args[args.Length - 1] : string.Empty;
            if (!File.Exists(file))
                return 1;

            Form window = new Form { Text = Path.GetFileName(file) + " - Word", Width = 400, Height = 120 };
            Button save = new Button { Text = "Save", Dock = DockStyle.Fill };
            save.Click += (s, e) => File.AppendAllText(file, "Edited " + DateTime.Now.ToString("s") + Environment.NewLine);
            window.Controls.Add(save);
            Application.Run(window);
            return 0;
        }
    }
}
