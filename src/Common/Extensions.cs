/*
 * Extension helpers that turn test data into report fragments: settings groups into an HTML table,
 * logs into alternating HTML lines, and test iterations into a JSON array, plus rounding an int to
 * the nearest ten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using TestLogger;
using Utilities;

internal static class Extensions
{
    /// <summary>
    /// Math.Round sends halves to the even neighbour by default: 14 gives 10, 25 gives 20 (2.5 to
    /// 2), and 35 gives 40 (3.5 to 4).
    /// </summary>
    public static int RoundOffTo10(this int i)
    {
        return ((int)Math.Round(i / 10.0)) * 10;
    }

    internal static string ToHtml(this List<SystemDetails.SettingsGroup> items)
    {
        // Colours are picked by group index modulo five, so a sixth group reuses "yellow".
        List<string> colorPool = new List<string> { "yellow", "green", "blue", "purple", "red" };

        StringBuilder html = new StringBuilder();
        int maxItems = items.GetMaxSettingsCount();
        html.Append("<table border='0' cellpadding='0' cellspacing='0' class='Table_Text'>");
        html.Append("<tr>");
        for (int i = 0; i < items.Count; i++)
        {
            var gr = items[i];
            html.Append(gr.GetHeaderHtml(colorPool[i % colorPool.Count]));
        }
        html.Append("</tr>");
        // Builds one row per key position, up to the largest group's key count. Keys are copied
        // into an array of maxItems slots, so a group with fewer keys leaves null slots that
        // render as &nbsp; in both its key and value cells.
        for (int i = 0; i < maxItems; i++)
        {
            html.Append("<tr>");
            for (int j = 0; j < items.Count; j++)
            {
                var gr = items[j];
                var keys = new string[maxItems];
                gr.Settings.Keys.CopyTo(keys, 0);
                //Key
                html.AppendFormat("<td class='{0}_content bold'>{1}</td>", colorPool[j % colorPool.Count], keys[i] ?? "&nbsp;");
                // Value
                html.AppendFormat("<td class='{0}_content'>{1}</td>", colorPool[j % colorPool.Count], keys[i] == null ? "&nbsp;" : gr.Settings[keys[i]]);
            }
            html.Append("</tr>");
        }
        html.Append("</table>");

        return html.ToString();
    }

    internal static string ToHtml(this List<TestLog> items)
    {
        StringBuilder html = new StringBuilder();
        int i = 0;
        foreach (var item in items)
        {
            // Index 0 gets "evenline", index 1 gets "oddline", and so on. The log text is inserted
            // without escaping.
            html.AppendFormat("<div class='{1}'>{0}</div>", item.Log, (i % 2) > 0 ? "oddline" : "evenline");
            i++;
        }

        return html.ToString();
    }

    private static int GetMaxSettingsCount(this IEnumerable<SystemDetails.SettingsGroup> items)
    {
        int count = 0;
        foreach (var gr in items)
            if (gr.Settings.Count > count)
                count = gr.Settings.Count;
        return count;
    }

    internal static string ToJson(this List<TestIteration> items)
    {
        StringBuilder jsObj = new StringBuilder();
        jsObj.Append("[");
        foreach (TestIteration iter in items)
        {
            jsObj.AppendFormat("{{\"description\":{0},\"scenarios\":[", iter.Description.ToJsonString());
            foreach (TestScenario sc in iter.Scenarios)
            {
                jsObj.AppendFormat("{{\"description\":{0},\"status\":\"{1}\",\"logs\":[", sc.Description.ToJsonString(), sc.Status);
                foreach (TestLog log in sc.Logs)
                    jsObj.AppendFormat("{0},", log.Log.ToJsonString());
                jsObj.Append("]},");
            }
            jsObj.Append("]},");
        }
        jsObj.Append("]");
        // Every element is written with a trailing comma, and the Replace drops each comma before
        // "]". For one iteration with logs "a" and "b", the tail ["a","b",]},]},] becomes
        // ["a","b"]}]}]. An empty list gives [].
        return jsObj.ToString().Replace(",]", "]");
    }

    /// <summary>
    /// Gets the text as a JSON string, with ']' escaped too so that no text holds the ",]" that ToJson removes
    /// </summary>
    private static string ToJsonString(this string text)
    {
        StringBuilder json = new StringBuilder("\"");
        foreach (char c in text ?? string.Empty)
            json.Append(c == '"' || c == '\\' ? "\\" + c : c < ' ' || c == ']' ? string.Format("\\u{0:x4}", (int)c) : c.ToString());
        return json.Append('"').ToString();
    }

}
