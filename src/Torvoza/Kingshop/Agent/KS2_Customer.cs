using System.Data;
using System.Threading.Tasks;
using Torvoza.Core;

namespace Torvoza.Kingshop.Agent
{
    public static class KS2_Customer
    {
        /// <summary>The channels of the platform that the user may see, stopped ones only when asked; first table.</summary>
        public static Task<DataSet> GetRightCustomerByPlatform(string userId, int platform, bool includeStopped)
        {
            return Task.Run(() =>
            {
                DataSet result = new DataSet();
                result.Tables.Add(DbHelper.Query(
                    "select c.kscustomer_id as \"KSCustomer_ID\", c.sellerno as \"SellerNo\" from kscustomer c join usercustomer u on u.kscustomer_id = c.kscustomer_id " +
                    "where u.userid = @p0 and c.platform = @p1 and (@p2 or not c.isstop) order by c.kscustomer_id", userId, platform, includeStopped));
                return result;
            });
        }
    }
}
