/*
 * Gives each CsvType a display name: 旧結果2 shares the name 旧結果, and other values use their enum
 * member name.
 */
namespace 入札探偵 {
    public static class CsvTypeExt {
        public static string GetTypeName(this CsvType e) {
            switch (e) {
                    case CsvType.旧結果2:
                    return "旧結果";
                default:
                return e.ToString();
            }
        }
    }
}
