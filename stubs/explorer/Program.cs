// Stand-in for Windows Explorer (explorer.exe in %WINDIR%), which cannot be had here: the program the
// parts start to show a folder (their "View log" buttons). It opens the folder named on its command
// line in a window listing its files (also printed), until the window is closed. Set WINDIR to the
// folder that holds this explorer.exe (out/).
//   explorer.exe "<folder>"
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ExplorerStandIn
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string folder = string.Join(" ", args).Trim().Trim('"');
            if (!Directory.Exists(folder))
            {
                Console.Error.WriteLine("explorer: no folder " + folder);
                return 1;
            }
            var files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f).ToArray();
            Console.WriteLine("explorer: " + folder);
            foreach (string f in files) Console.WriteLine("  " + f.Substring(folder.Length).TrimStart('/', '\\') + "  " + new FileInfo(f).Length + " bytes");
            var list = new ListBox { Dock = DockStyle.Fill };
            list.Items.AddRange(files.Select(f => (object)f.Substring(folder.Length).TrimStart('/', '\\')).ToArray());
            var form = new Form { Text = folder, Width = 600, Height = 400 };
            form.Controls.Add(list);
            Application.Run(form);
            return 0;
        }
    }
}
