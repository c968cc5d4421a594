// Stand-in for HTMLConverter.HtmlToXamlConverter, the HTML-to-XAML converter that the program was built with and
// that no package serves. Written from its one caller, FlowDocumentGenerator: it turns the message HTML that the
// program produces (paragraphs, line breaks, bold, italic, underline, links, lists, blockquote, pre, coloured spans;
// head, style and script left out) into a XAML Section (or FlowDocument), parsing the HTML with HtmlAgilityPack.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using HtmlAgilityPack;

namespace HTMLConverter
{
    public static class HtmlToXamlConverter
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly string[] Skipped = { "head", "style", "script", "title" };

        public static string ConvertHtmlToXaml(string htmlString, bool asFlowDocument)
        {
            var html = new HtmlDocument();
            html.LoadHtml(htmlString);
            var root = new XElement(Xaml + (asFlowDocument ? "FlowDocument" : "Section"));
            AddBlocks(root, html.DocumentNode.ChildNodes);
            return root.ToString(SaveOptions.DisableFormatting);
        }

        // Adds the nodes to a container of blocks; inline content between blocks is gathered into paragraphs.
        private static void AddBlocks(XElement container, IEnumerable<HtmlNode> nodes)
        {
            XElement paragraph = null;
            foreach (var node in nodes)
            {
                var name = node.Name.ToLowerInvariant();
                if (node.NodeType == HtmlNodeType.Comment || Skipped.Contains(name))
                {
                    continue;
                }

                XElement block = null;
                switch (name)
                {
                    case "html":
                    case "body":
                    case "div":
                    // Tables are flattened here: table, tbody, tr and td only pass their children
                    // on as blocks, so cell content follows in document order. The
                    // HtmlToXamlConverter sample that HTMLConverter comes from builds XAML Table,
                    // TableRowGroup, TableRow and TableCell elements instead.
                    case "table":
                    case "tbody":
                    case "tr":
                    case "td":
                        paragraph = null;
                        AddBlocks(container, node.ChildNodes);
                        continue;
                    case "p":
                    case "h1":
                    case "h2":
                    case "h3":
                    case "h4":
                    case "h5":
                    case "h6":
                        block = new XElement(Xaml + "Paragraph");
                        if (name != "p")
                        {
                            block.Add(new XAttribute("FontWeight", "Bold"), new XAttribute("FontSize", 24 - 2 * (name[1] - '0')));
                        }
                        AddInlines(block, node.ChildNodes, false);
                        break;
                    case "pre":
                        block = new XElement(Xaml + "Paragraph", new XAttribute("FontFamily", "Courier New"));
                        AddInlines(block, node.ChildNodes, true);
                        break;
                    case "blockquote":
                        block = new XElement(Xaml + "Section", new XAttribute("Margin", "20,0,0,0"), new XAttribute("Background", "LightGray"));
                        AddBlocks(block, node.ChildNodes);
                        break;
                    case "ul":
                    case "ol":
                        block = new XElement(Xaml + "List", new XAttribute("MarkerStyle", name == "ol" ? "Decimal" : "Disc"));
                        foreach (var item in node.ChildNodes.Where(c => c.Name.ToLowerInvariant() == "li"))
                        {
                            var listItem = new XElement(Xaml + "ListItem");
                            AddBlocks(listItem, item.ChildNodes);
                            block.Add(listItem);
                        }
                        break;
                }

                if (block != null)
                {
                    container.Add(block);
                    paragraph = null;
                }
                else if (paragraph != null || node.NodeType == HtmlNodeType.Element || node.InnerText.Trim().Length > 0)
                {
                    if (paragraph == null)
                    {
                        paragraph = new XElement(Xaml + "Paragraph");
                        container.Add(paragraph);
                    }
                    AddInline(paragraph, node, false);
                }
            }
        }

        private static void AddInlines(XElement parent, IEnumerable<HtmlNode> nodes, bool preformatted)
        {
            foreach (var node in nodes)
            {
                AddInline(parent, node, preformatted);
            }
        }

        private static void AddInline(XElement parent, HtmlNode node, bool preformatted)
        {
            var name = node.Name.ToLowerInvariant();
            if (node.NodeType == HtmlNodeType.Text)
            {
                var text = HtmlEntity.DeEntitize(node.InnerText);
                if (!preformatted)
                {
                    text = Regex.Replace(text, @"\s+", " ");
                }
                if (text.Length > 0)
                {
                    // Text as an attribute keeps its spaces; a leading "{" would start a markup extension.
                    parent.Add(new XElement(Xaml + "Run", new XAttribute("Text", text.StartsWith("{") ? "{}" + text : text)));
                }
                return;
            }
            if (node.NodeType != HtmlNodeType.Element || Skipped.Contains(name))
            {
                return;
            }

            XElement inline;
            Uri uri;
            switch (name)
            {
                case "br":
                    parent.Add(new XElement(Xaml + "LineBreak"));
                    return;
                case "b":
                case "strong":
                    inline = new XElement(Xaml + "Bold");
                    break;
                case "i":
                case "em":
                    inline = new XElement(Xaml + "Italic");
                    break;
                case "u":
                    inline = new XElement(Xaml + "Underline");
                    break;
                case "a":
                    inline = Uri.TryCreate(HtmlEntity.DeEntitize(node.GetAttributeValue("href", string.Empty)), UriKind.Absolute, out uri)
                        ? new XElement(Xaml + "Hyperlink", new XAttribute("NavigateUri", uri.AbsoluteUri))
                        : new XElement(Xaml + "Span");
                    break;
                case "code":
                case "pre":
                    inline = new XElement(Xaml + "Span", new XAttribute("FontFamily", "Courier New"));
                    break;
                default:
                    inline = new XElement(Xaml + "Span");
                    break;
            }

            // This stub takes only the colour from an inline style, and falls back to a color
            // attribute. The HtmlToXamlConverter sample that HTMLConverter comes from also maps
            // font, text-decoration, margin and other CSS properties onto the XAML elements.
            var color = Regex.Match(node.GetAttributeValue("style", string.Empty), @"(?<![-\w])color\s*:\s*([^;]+)").Groups[1].Value.Trim();
            if (color.Length == 0)
            {
                color = node.GetAttributeValue("color", string.Empty).Trim();
            }
            if (Regex.IsMatch(color, "^(#[0-9a-fA-F]{3,8}|[a-zA-Z]+)$"))
            {
                inline.Add(new XAttribute("Foreground", color));
            }

            AddInlines(inline, node.ChildNodes, preformatted || name == "pre");
            parent.Add(inline);
        }
    }
}
