/*
 * Looks up provinces for a country and cities for a province in the Information table through DAL,
 * and loads the names into DropDownList controls for cascading selection. The Get methods run the
 * query and copy one column into a string array, returning null rather than an empty array when
 * nothing matches. The Fill methods clear the list, call the matching Get method, and turn a null
 * result into a single placeholder item.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
/// <summary>
/// City 的摘要说明
/// </summary>
namespace InformationInquiringSystem
{
    public class City
    {
        public City()
        { }
        /// <summary>
        /// //根据国家获取信息
        /// </summary>
        /// <param name="Country"></param>
        /// <returns></returns>
        /// <summary>
        /// //根据省获取市信息
        /// </summary>
        /// <param name="Province"></param>
        /// <returns></returns>
        /// <summary>
        /// 填充省份信息
        /// </summary>
        /// <param name="ProvinceDdl"></param>
        /// <param name="Country"></param>
        /// <summary>
        /// 填充市信息
        /// </summary>
        /// <param name="CityDdl"></param>
        /// <param name="Province"></param>
        public static string[] GetProvince(string Country)
        {
            string[] Standard = null;
            DAL Dal = new DAL();
            // Doubling each single quote keeps the value inside the quoted SQL literal, e.g.
            // O'Brien becomes O''Brien; a null country becomes an empty string and matches only
            // rows whose country is empty.
            string safeCountry = (Country ?? string.Empty).Replace("'", "''");
            // Grouping by Province returns each province once, even when many rows share it.
            string strSql = "Select  Province from dbo.Information where Country='" + safeCountry + "'group by Province";
            System.Data.DataTable table = Dal.getDataTable(strSql, "Information");
            int cou = table.Rows.Count;
            // With no rows the result stays null, which FillProvince turns into the placeholder
            // item.
            if (cou > 0)
            {
                Standard = new string[cou];
                for (int i = 0; i < cou; i++)
                {
                    Standard[i] = table.Rows[i]["Province"].ToString();
                }
            }
            else
            {
                Standard = null;
            }
            return Standard;
        }
        public static string[] GetCity(string Province)
        {
            string[] Standard = null;
            DAL Dal = new DAL();
            string safeProvince = (Province ?? string.Empty).Replace("'", "''");
            // Without grouping, a city stored in several rows comes back once per row.
            string strSql = "Select City from dbo.Information where Province='" + safeProvince + "'";
            System.Data.DataTable dt = Dal.getDataTable(strSql, "Information");
            int cou = dt.Rows.Count;
            if (cou > 0)
            {
                Standard = new string[cou];
                for (int i = 0; i < cou; i++)
                {
                    Standard[i] = dt.Rows[i]["City"].ToString();
                }
            }
            else
            {
                Standard = null;
            }
            return Standard;
        }

        public static void FillProvince(DropDownList ProvinceDdl, string Country)
        {
            ProvinceDdl.Items.Clear();
            string[] Standard = GetProvince(Country);
            if (Standard != null)
            {
                for (int i = 0; i < Standard.Length; i++)
                {
                    ProvinceDdl.Items.Add(Standard[i].Trim());
                }
                // The trailing extra item is added only when names were found, so three provinces
                // give four items.
                ProvinceDdl.Items.Add("--其它--");
            }
            else
            {
                ProvinceDdl.Items.Add("--未发现地名--");
            }
        }
        public static void FillCity(DropDownList CityDdl, string Province)
        {
            // Clearing first drops the cities of a previously selected province.
            CityDdl.Items.Clear();
            string[] Standard = GetCity(Province);
            if (Standard != null)
            {
                for (int i = 0; i < Standard.Length; i++)
                {
                    // Trim removes surrounding spaces carried by the stored value before it
                    // becomes the item text.
                    CityDdl.Items.Add(Standard[i].Trim());
                }
            }
            else
            {
                CityDdl.Items.Add("--未发现地名--");
            }
        }
    }
}
