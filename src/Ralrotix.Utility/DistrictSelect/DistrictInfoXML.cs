/*
 * Turns a district code into a space-separated address by searching an embedded XML resource of
 * nested district elements. The document is loaded once, on first use of the class, and every
 * lookup then searches it in memory.
 */
using System.Linq;
using System.Xml.Linq;

namespace Ralrotix.Utility.DistrictSelect
{
    /// <summary>
    /// 行政区划数据（嵌入资源 District.xml）
    /// </summary>
    public static class DistrictInfoXML
    {
        /// <summary>
        /// The resource name must match the embedded file's full manifest name; otherwise the
        /// stream is null and the type initializer throws.
        /// </summary>
        private static readonly XDocument districts = XDocument.Load(
            typeof(DistrictInfoXML).Assembly.GetManifestResourceStream("Ralrotix.Utility.DistrictSelect.District.xml"));

        /// <summary>
        /// 根据行政区划代码获取地址（省 市 县，以空格分隔）；找不到时原样返回
        /// </summary>
        /// <param name="code">六位行政区划代码</param>
        /// <returns>地址</returns>
        public static string getAddressInfo(string code)
        {
            // The code attribute must match exactly; elements without the attribute compare as
            // null and never match a non-null code.
            var district = districts.Descendants("district").FirstOrDefault(d => (string)d.Attribute("code") == code);
            if (district == null)
            {
                return code;
            }
            // Walks up from the match through its enclosing district elements and reverses the
            // list so the outermost comes first; for example, county inside city inside province
            // yields "province city county".
            return string.Join(" ", district.AncestorsAndSelf("district").Reverse().Select(d => (string)d.Attribute("name")));
        }
    }
}
