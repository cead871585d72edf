using System;
using System.Configuration;
using System.Windows.Forms;
using Torvoza.Core;
using Torvoza.Eip;
using Torvoza.Kingshop.SalesPromotion;

namespace Kingshop
{
    /// <summary>
    /// The shell's part: reads the settings, signs the configured user in (a stand-in for the
    /// shell's sign-in) and runs the promotion screen.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            DbHelper.ConnectionString = ConfigurationManager.ConnectionStrings["Kingshop"].ConnectionString;
            GlobalObject.UserID = ConfigurationManager.AppSettings["UserID"];
            GlobalObject.KingshopVersion = (KingshopVersion)Enum.Parse(typeof(KingshopVersion), ConfigurationManager.AppSettings["KingshopVersion"]);
            Application.EnableVisualStyles();
            Application.Run(new frmSalesPromotion());
        }
    }
}
