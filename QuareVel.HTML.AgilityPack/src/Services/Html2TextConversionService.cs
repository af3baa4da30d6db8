/*
 * Get loads the HTML, AppendText walks the node tree recursively and writes text with newline
 * markers around block elements, and Get then splits on those markers, collapses whitespace and
 * drops empty lines.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using QuareVel.HTML.Contracts.Contracts;

namespace QuareVel.HTML.AgilityPack.Services;

/// <summary>
/// Converts HTML to text with HtmlAgilityPack: block elements and line breaks start a new line,
/// scripts, styles and comments are left out, entities are decoded.
/// </summary>
public class Html2TextConversionService : IConvertHtml2TextService
{
    private static readonly string[] BlockElements =
        { "p", "div", "br", "tr", "li", "h1", "h2", "h3", "h4", "h5", "h6", "title", "table", "ul", "ol", "pre", "hr" };

    public string Get(string html)
    {
        if (string.IsNullOrWhiteSpace(html))
            return string.Empty;

        var document = new HtmlDocument();
        document.LoadHtml(html);

        var text = new StringBuilder();
        AppendText(document.DocumentNode, text);

        // Only the markers split lines; e.g. <p>a</p><p>b</p> yields newline, a, two newlines, b,
        // newline, which becomes the lines a and b joined by Environment.NewLine.
        var lines = text.ToString()
            .Split('\n')
            .Select(line => Regex.Replace(line, @"[ \t\r\f\v\u00A0]+", " ").Trim())
            .Where(line => line.Length > 0);
        return string.Join(Environment.NewLine, lines);
    }

    private static void AppendText(HtmlNode node, StringBuilder text)
    {
        switch (node.NodeType)
        {
            case HtmlNodeType.Comment:
                return;
            case HtmlNodeType.Text:
                // Newlines in source text become spaces so that only block elements start lines.
                text.Append(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text).Replace('\n', ' '));
                return;
        }

        var name = node.Name.ToLowerInvariant();
        // The whole subtree is skipped, including its text.
        if (name == "script" || name == "style")
            return;

        var isBlock = BlockElements.Contains(name);
        if (isBlock)
            text.Append('\n');
        foreach (var child in node.ChildNodes)
            AppendText(child, text);
        if (isBlock)
            text.Append('\n');
        else if (name == "td" || name == "th")
            text.Append(' ');
    }
}
