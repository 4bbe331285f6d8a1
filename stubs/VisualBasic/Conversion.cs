// 替身：Microsoft.VisualBasic.Conversion 的替身，只有程序调用的 Val。
// Debian 的 Mono 与 NuGet 的 Microsoft.VisualBasic 包都没有 Conversion 类。
using System.Globalization;

namespace Microsoft.VisualBasic
{
    public static class Conversion
    {
        /// <summary>
        /// 跳过开头的空白，读出最长的开头数字；没有数字时返回 0
        /// </summary>
        public static double Val(string InputStr)
        {
            string strText = (InputStr ?? "").TrimStart(' ', '\t', '\r', '\n');
            for (int i = strText.Length; i > 0; i--)
            {
                double dblResult;
                if (double.TryParse(strText.Substring(0, i), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out dblResult))
                {
                    return dblResult;
                }
            }
            return 0;
        }
    }
}
