/*
 * Validates a string argument in place. It trims the value back into the caller's variable, then
 * throws ArgumentNullException or ArgumentException at the first rule broken. The checks run in a
 * fixed order: null, empty, maximum length, commas, and then statement or comment sequences.
 */
using System;

namespace Ralrotix.Utility.Text
{
    /// <summary>
    /// 参数安全检查
    /// </summary>
    public static class SecUtility
    {
        /// <summary>
        /// 检查参数（先去掉首尾空白），不合规则时抛出异常
        /// </summary>
        /// <param name="param">参数值</param>
        /// <param name="checkForNull">不允许为 null</param>
        /// <param name="checkIfEmpty">不允许为空</param>
        /// <param name="checkForCommas">不允许含逗号</param>
        /// <param name="checkForSqlInjection">不允许含结束语句或注释的字符（; -- /*）</param>
        /// <param name="maxSize">最大长度，0 为不限</param>
        /// <param name="paramName">参数名</param>
        public static void CheckParameter(ref string param, bool checkForNull, bool checkIfEmpty, bool checkForCommas, bool checkForSqlInjection, int maxSize, string paramName)
        {
            if (param == null)
            {
                // When null is allowed, the method returns at once; the other checks are skipped
                // and param stays null.
                if (checkForNull)
                {
                    throw new ArgumentNullException(paramName);
                }
                return;
            }
            // The trimmed value is written back through ref, and all later checks use it; for
            // example, "  ab  " with maxSize 2 passes and the caller receives "ab".
            param = param.Trim();
            if (checkIfEmpty && param.Length == 0)
            {
                throw new ArgumentException("参数不能为空", paramName);
            }
            // A maxSize of 0 or below turns off the length limit.
            if (maxSize > 0 && param.Length > maxSize)
            {
                throw new ArgumentException(string.Format("参数长度不能超过 {0}", maxSize), paramName);
            }
            if (checkForCommas && param.Contains(","))
            {
                throw new ArgumentException("参数不能含逗号", paramName);
            }
            // Only these exact sequences are rejected; for example, "a-b" passes but "a--b"
            // throws.
            if (checkForSqlInjection && (param.Contains(";") || param.Contains("--") || param.Contains("/*")))
            {
                throw new ArgumentException("参数含有非法字符", paramName);
            }
        }
    }
}
