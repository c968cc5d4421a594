/*
 * Builds read-only flow documents for a whole thread or for a single message. Each message becomes
 * a section holding a header control and the body. The body is wrapped into an HTML page, has its
 * pre blocks prepared, is converted to XAML by HtmlToXamlConverter and is parsed back into a
 * Section. The finished tree is then walked so that every hyperlink opens its target through
 * OpenLink, which starts only absolute http, https and mailto addresses.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Markup;
using ForumsBrowser.BusinessObjects;
using ForumsBrowser.CodeFormatting;
using HTMLConverter;

namespace ForumsBrowser
{
  public class FlowDocumentGenerator
  {
    public static FlowDocument Generate(BusinessObjects.Thread thread)
    {
      var doc = new FlowDocument();

      doc.Foreground = Brushes.Black;
      doc.Background = new RadialGradientBrush(Colors.Gray, Colors.Black);

      doc.Blocks.Add(new BlockUIContainer(new ThreadHeader { Thread = thread }));
      foreach (var msg in thread.Messages)
      {
        var messageSection = GetMessageSection(msg);
        EnableHyperlinks(messageSection);
        doc.Blocks.Add(messageSection);
      }
      return doc;
    }

    public static FlowDocument Generate(Message msg)
    {
      var doc = new FlowDocument();

      doc.Foreground = Brushes.Black;
      doc.Background = new RadialGradientBrush(Colors.Gray, Colors.Black);

      var element = GetMessageSection(msg);
      EnableHyperlinks(element);
      doc.Blocks.Add(element);
      return doc;
    }

    private static Section GetMessageSection(Message msg)
    {
      return new Section
          {
            Blocks = { GetHeaderFlowDocumentElement(msg), GetMessageTextFlowDocumentElement(msg) },
            Background =
                new LinearGradientBrush(Colors.Gray, Colors.White, new Point(0, 0), new Point(0, 0.25))
          };
    }

    private static BlockUIContainer GetHeaderFlowDocumentElement(Message msg)
    {
      return new BlockUIContainer(new MessageDetailControl { Message = msg });
    }

    private static Section GetMessageTextFlowDocumentElement(Message msg)
    {
      var bodyConverted = PreFormatBody(msg.Body);

      string xaml = HtmlToXamlConverter.ConvertHtmlToXaml(bodyConverted, false);
      // The cast assumes the converter's root element is a Section; any other root throws
      // InvalidCastException.
      var result = (Section)XamlReader.Parse(xaml);

      result.Padding = new Thickness(10, 0, 10, 10);
      result.Margin = new Thickness(0, 0, 0, 10);

      return result;
    }

    private static string PreFormatBody(string body)
    {
      var bodyStyle = "body { font-family:Verdana; font-size:12 } blockquote { background-color:gray }";

      // replace the <pre> quickly.  Find the start of the "pre" and the next end of the "pre" with a new line, then change it to a <br/>
      body = "<html><head><style type=\"text/css\">" + bodyStyle + "</style></head><body>" + body + "</body></html>";

      // Only bare <pre> tags match here, so newlines inside them become <br/>, while <pre
      // lang=...> blocks keep raw newlines for the code formatter below. An unclosed <pre> runs to
      // the end of the text. string.Replace swaps every identical copy of a match at once.
      foreach (Match match in Regex.Matches(body, @"<pre>.+?(</pre>|$)", RegexOptions.Singleline))
        body = body.Replace(match.Value, match.Value.Replace("\n", "<br/>"));

      // The first group is the language name handed to the formatter factory, and the second is
      // the code, which is replaced by its formatted text inside a plain <pre>.
      foreach (Match match in Regex.Matches(body, @"<pre lang=(.+?)>(.+?)</pre>", RegexOptions.Singleline))
      {
        var codeSnippet = CodeFormatterFactory.GetFormatter(match.Groups[1].Value).Format(match.Groups[2].Value);
        body = body.Replace(match.Value, "<pre>" + codeSnippet + "</pre>");
      }

      return body;
    }

    /// <summary>
    /// Recursively visits the child collections of a text element and attaches a click handler to
    /// every Hyperlink it finds. Types not listed, such as Run, end the walk. The Hyperlink check
    /// must stay ahead of the Span check, because Hyperlink derives from Span and would otherwise
    /// only have its inlines walked.
    /// </summary>
    private static void EnableHyperlinks(TextElement element)
    {
      //ok this is going to fail on some kind of elemnt we didn't care to use, but it's good enough
      //for me right now.

      if (element is List)
        foreach (var child in (element as List).ListItems)
          EnableHyperlinks(child);
      else if (element is ListItem)
        foreach (var child in (element as ListItem).Blocks)
          EnableHyperlinks(child);
      else if (element is Paragraph)
        foreach (var child in (element as Paragraph).Inlines)
          EnableHyperlinks(child);
      else if (element is Section)
        foreach (var child in (element as Section).Blocks)
          EnableHyperlinks(child);
      else if (element is Table)
        foreach (var child in (element as Table).RowGroups)
          EnableHyperlinks(child);
      else if (element is AnchoredBlock)
        foreach (var child in (element as AnchoredBlock).Blocks)
          EnableHyperlinks(child);
      else if (element is Hyperlink)
      {
        var hyperlink = element as Hyperlink;

        // The lambda captures this hyperlink, so NavigateUri is read when it is clicked, not when
        // the handler is attached.
        hyperlink.Click += (o, e) => OpenLink(hyperlink.NavigateUri);
        foreach (var child in hyperlink.Inlines)
          EnableHyperlinks(child);
      }
      else if (element is Span)
        foreach (var child in (element as Span).Inlines)
          EnableHyperlinks(child);
      else if (element is TableCell)
        foreach (var child in (element as TableCell).Blocks)
          EnableHyperlinks(child);
      else if (element is TableRow)
        foreach (var child in (element as TableRow).Cells)
          EnableHyperlinks(child);
      else if (element is TableRowGroup)
        foreach (var child in (element as TableRowGroup).Rows)
          EnableHyperlinks(child);
    }

    private static void OpenLink(Uri uri)
    {
      // Relative or missing URIs are ignored, and schemes other than http, https and mailto are
      // never started.
      if (uri == null || !uri.IsAbsoluteUri)
        return;

      if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto)
        Process.Start(uri.AbsoluteUri);
    }
  }
}
