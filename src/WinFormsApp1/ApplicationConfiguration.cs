using System.Windows.Forms;

namespace WinFormsApp1
{
    internal static class ApplicationConfiguration
    {
        /// <summary>
        ///  Initializes the application to default user preferences.
        /// </summary>
    	public static void Initialize()
        {
            // Runs before any window exists, because SetCompatibleTextRenderingDefault throws once
            // one has been created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }    
    }
}
