using System;
using System.Windows.Forms;

namespace TestPlayerDll
{
    /// <summary>
    /// TestPlayerDll.exe: the player test window, started as a program (it stays creatable through COM).
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run( new ScriptablePlayerWindow() );
        }
    }
}
