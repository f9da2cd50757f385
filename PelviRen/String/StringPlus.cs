/*
 * Collects generated text in a StringBuilder and adds a helper for indented lines.
 * AppendSpaceLine(2, "x") writes eight spaces, then x and a newline. ToString returns everything
 * appended so far.
 */
using System.Text;

namespace PelviRen.String
{
    public class StringPlus
    {
        private readonly StringBuilder str = new StringBuilder();

        public void Append(string text)
        {
            str.Append(text);
        }

        public void AppendLine()
        {
            str.AppendLine();
        }

        public void AppendLine(string text)
        {
            str.AppendLine(text);
        }

        /// <summary>
        /// 前面加spaceNum个缩进(每个4空格)后追加一行
        /// </summary>
        public void AppendSpaceLine(int spaceNum, string text)
        {
            str.Append(' ', spaceNum * 4);
            str.AppendLine(text);
        }

        public override string ToString()
        {
            return str.ToString();
        }
    }
}
