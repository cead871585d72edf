namespace Torvoza.Eip
{
    /// <summary>The platforms whose sales channels Kingshop serves.</summary>
    public enum KingshopVersion { Taobao = 1, Jingdong = 2, Youzan = 3 }

    /// <summary>The signed-in session, set by the start from its settings.</summary>
    public static class GlobalObject
    {
        public static string UserID { get; set; }
        public static KingshopVersion KingshopVersion { get; set; }
    }

    public static class AccessRightManager
    {
        /// <summary>Whether the signed-in user holds the right in the module.</summary>
        public static bool IsHaveRight(string module, string right)
        {
            return Torvoza.Core.DbHelper.Query("select 1 from userright where userid = @p0 and module = @p1 and rightname = @p2", GlobalObject.UserID, module, right).Rows.Count > 0;
        }
    }
}
