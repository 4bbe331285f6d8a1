/*
 * Holds one combo box entry; ToString returns the display text, so a control that shows items
 * through ToString displays that text, while Value and Tag return the other two strings as given.
 */
namespace daldenia
{
    /// <summary>
    /// 下拉框的选项：值、显示文本和附加信息
    /// </summary>
    public class ComboxItem
    {
        private string strValue;

        private string strText;

        private string strTag;

        public ComboxItem(string strValue, string strText, string strTag)
        {
            this.strValue = strValue;
            this.strText = strText;
            this.strTag = strTag;
        }

        public string Value()
        {
            return this.strValue;
        }

        public string Tag()
        {
            return this.strTag;
        }

        public override string ToString()
        {
            return this.strText;
        }
    }
}
