/*
 * Holds one list column's layout for an ExcelCreator sheet: its position, header title, width as
 * both a ratio and a fixed value, a format string, value kind and horizontal alignment, all set at
 * once by the constructor.
 */
using ExcelCreator;
using System.Collections.Generic;

namespace 入札探偵 {
    public class IchiranFormat {
        public enum ValueType {
            String,
            /// <summary>
            /// Text has the same underlying value as String, so the two cannot be told apart at
            /// runtime.
            /// </summary>
            Text = String,
            Numeric,
            DateTime,
            Percent
        }

        public int Column;
        public string Title;
        public double WidthRatio;
        public double Width;
        public string Fromat;
        public ValueType InputType;
        public xlPosHorz Alignment;
        public List<int> TargetIndexes;

        public IchiranFormat(int column, string title, double widthRatio, double width, string fromat, ValueType inputType, xlPosHorz alignment, List<int> targetIndexes = null) {
            this.Column = column;
            this.Title = title;
            this.WidthRatio = widthRatio;
            this.Width = width;
            this.Fromat = fromat;
            this.InputType = inputType;
            this.Alignment = alignment;
            // When omitted, this stays null rather than an empty list.
            this.TargetIndexes = targetIndexes;
        }
    }
}
