using DevExpress.XtraGrid.Views.Grid;

namespace Torvoza.Common
{
    public static class GenericCommon
    {
        /// <summary>Gives each named column of the view the caption at the same position.</summary>
        public static void GridViewSetCaption(GridView view, string module, string[] fields, string[] captions)
        {
            for (int i = 0; i < fields.Length; i++)
                if (view.Columns[fields[i]] != null) view.Columns[fields[i]].Caption = captions[i];
        }
    }
}
