// Stands in for the DevOperate library, which can't be had: only the member that AppCfg calls.
namespace DevOperate
{
    /// <summary>
    /// 数据转换
    /// </summary>
    public static class DataOpr
    {
        /// <summary>
        /// Returns the boolean that the text reads as ("true"/"false" in any case), else the
        /// given default.
        /// </summary>
        public static bool ToBoolean(string value, bool defvalue)
        {
            bool result;
            if (!bool.TryParse(value, out result))
            {
                result = defvalue;
            }
            return result;
        }
    }
}
