/*
 * Turns a sequence of content blocks into a complete HTML page, in either a preview form or a
 * production form. Both public methods fill the same page template by replacing three tokens: head
 * styling, sidebar and body content. Preview puts the whole stylesheet and the navigation menu
 * inline, while production links an external stylesheet and loads the menu in an iframe. The
 * shared private method renders every block the same way, except that it rewrites link and image
 * URLs through a caller-supplied function in build mode. The class holds no state, so calls are
 * independent.
 */
using System.Collections.Generic;
using System.Text;
using System.Web; // HttpUtility用
using ObraLio.Models;
namespace ObraLio.Services
{
    public static class HtmlGenerator
    {
        /// <summary>
        /// Builds a page that renders without a separate stylesheet or menu file. Block URLs pass
        /// through unchanged because build mode is off and no replacer is given.
        /// </summary>
        public static string GeneratePreviewHtml(IEnumerable<BlockData> blocks)
        {
            // The stylesheet is wrapped in a style element so it can stand where production puts a
            // stylesheet link. Each block's inline style attributes still override these rules for
            // the properties they set.
            string headHtml = "<style>\r\n@charset \"utf-8\";\r\nbody { color: #000000; background-color: #ffcc6640; margin: 0.5em; font-family: \"RocknRoll One\", sans-serif; font-weight: 400; line-height: 1.8; font-size: 16px; }\r\nbody::after { clear: both; }\r\na { text-decoration: none; font-weight: bold; padding: 0 0.2em; }\r\na[href^=\"http://\"]:not([href^=\"http://www.club-site.example/\"])::after { content: url(\"/image/exlink.png\"); margin: 0.2em; }\r\na[href$=\".pdf\"]::after { content: \" [PDF]\"; font-size: small; color: silver; }\r\na:link { color:#33c; }\r\na:visited { color:#63c; }\r\nheader { text-align: center; padding-top: 10px; padding-bottom: 10px; }\r\nheader img { width: 95%; height: auto; }\r\nheader p { margin: 6px 0; font-size: 1.1rem; color: #445; }\r\nheader h1 { font-size: 2.5rem; font-weight: 700; margin: 10px 0 20px; color: #223; }\r\nheader .right { text-align: right; font-size: 0.9rem; color: #666; margin-top: 10px; }\r\nhr { margin: 1.5em; }\r\nh1 { text-align: center; margin: 0.5em 0; }\r\nsection { margin: 1em; }\r\nmain { padding:0 20%; padding:0 calc(25% - 5em); box-sizing: border-box; }\r\n#side { width: 240px; height: 100vh; border: none; position: fixed; left: 0; top: 0; background: #f7f7f7; box-shadow: 2px 0 8px rgba(0,0,0,0.1); overflow-y: auto; }\r\nmain { margin-left: 240px; padding: 20px; }\r\ninput { height: 1.5em; box-sizing: content-box; vertical-align: bottom; }\r\n.numbering { counter-reset: num 0; }\r\n.numbering h2::before { counter-increment: num; content: counter(num) \". \"; }\r\n.center { text-align: center; margin: 1em auto; }\r\n.ret { font-family: \"Courier New\", monospace; font-size: 1.8rem; }\r\n.pict { font-family: -webkit-pictograph; }\r\n.list { width: 100%; border-collapse: collapse; margin: 1em auto; }\r\n.list th { text-align: center; min-width: 5em; border: solid 1px #336; background-color: #ddd; padding: 0.1em 0.2em; }\r\n.list td { border: solid 1px #336; background-color: #fff; padding: 0.1em 0.2em; }\r\n.archive { max-width: 46em; }\r\n.archive td { text-align: center; }\r\n.archive td:nth-last-child(1) { text-align: right; }\r\n.archive td:nth-last-child(2) { text-align: left; }\r\np { margin: 0.8em 0; }\r\nmain iframe { width: 100%; height: 320px; border: 3px solid #ffcc66; border-radius: 8px; background: #ffffff; box-shadow: 0 2px 8px rgba(0,0,0,0.15); margin: 1.5rem 0; }\r\nmain iframe body { font-size: 1rem; line-height: 1.7; }\r\nh3 { border-bottom: 2px solid #ffcc66; padding-bottom: 6px; margin-top: 40px; font-size: 2rem; font-weight: 700; }\r\nh3.new { color: #000000; background: linear-gradient(90deg, #ffcc66, #ffcc6640, #ffcc66); }\r\nh4 { margin: 0.2em 0; }\r\n.table { background: #ffcc66aa; padding: 1.2rem 1.5rem; border-radius: 10px; margin: 1.2rem 0; box-shadow: 0 2px 8px rgba(0,0,0,0.15); transition: transform 0.15s ease, box-shadow 0.15s ease; }\r\n.table h4 { margin: 0 0 0.4rem; font-size: 1.5rem; font-weight: 700; }\r\n.table:hover { transform: translateY(-3px); background: #ffcc66; box-shadow: 0 4px 14px rgba(0,0,0,0.12); }\r\n.table p { margin: 0; color: #445; line-height: 1.6; }\r\n.table>* { margin: 0 0.5em; }\r\n.right { text-align: right; }\r\ni { font-family: \"RocknRoll One\", sans-serif; }\r\nem { font-style: normal; font-weight: bold; }\r\nnav { line-height: 120%; padding: 1em 0; }\r\nh5 { color: #000000; font-size: large; background: linear-gradient(90deg, #ffcc66, #ffcc6640, #ffcc66); margin: 0.5em; padding: 0.5em; }\r\nh5::before { content: \"■ \" }\r\nh5::after { content: \" ■\" }\r\n@media (max-width: 799px) { #side { display: none; } }\r\n@media (min-width: 800px) { #side { float: left; width: 25%; height: 100%; position: fixed; } #side+main { float: right; width: 75%; } }\r\n#hamburger { display: none; width: 30px; height: 22px; position: fixed; top: 15px; left: 15px; z-index: 1000; cursor: pointer; }\r\n#hamburger span { display: block; height: 4px; background: #333; margin-bottom: 5px; border-radius: 2px; }\r\n@media (max-width: 799px) { #side { display: none; } #hamburger { display: block; } #side.open { display: block; position: fixed; width: 70%; height: 100vh; background: #fff; z-index: 999; box-shadow: 2px 0 8px rgba(0,0,0,0.2); } main { margin-left: 0; } }\r\nh1, h2, h3, h4 { line-height: 1.4; }\r\nh2 { font-size: 2.2rem; font-weight: 700; margin: 50px 0 20px; color: #000000; border-left: 6px solid #ff1800; padding-left: 12px; }\r\nh4 { font-size: 1.2rem; font-weight: 700; margin: 0 0 0.4rem; color: #000000; }\r\nimg { max-width: 100%; height: auto; }\r\n</style>";
            // Its id must stay 'side': the page script toggles 'open' on that id when the
            // hamburger is clicked, and the narrow-screen CSS shows the sidebar only with that
            // class.
            string sidebarHtml = "\r\n                <div id='side' style='overflow-y:auto;'>\r\n                    \r\n        <nav class=\"center\">\r\n        <header>\r\n        <a href=\"/index.html\"><img src=\"/image/site_logo.png\" style=\"display: block; margin: 0 auto;\"></a>\r\n        </header>\r\n        <h5>はじめに</h5>\r\n        <p><a href=\"/introduction.html\">サークル紹介</a></p>\r\n        <p><a href=\"/shinkan/2025.html\">2025年度 新歓活動</a></p>\r\n        <p><a href=\"/plan.html\">2025年度 活動予定</a></p>\r\n        <h5>活動記録</h5>\r\n        <p><a href=\"/brog/\" target=\"_blank\">ブログ</a></p>\r\n        <p><a href=\"https://twitter.com/example_circle\" target=\"_blank\">X(旧Twitter)</a></p>\r\n        <p><a href=\"/archive/\">活動報告</a></p>\r\n        <h5>その他</h5>\r\n        <p><a href=\"/archive.html\">アーカイブ</a></p>\r\n        <p><a href=\"/about.html\">このサイトについて</a></p>\r\n        </nav>\r\n                </div>";
            string contentHtml = GenerateContentHtml(blocks, false, null);
            // This template text is repeated verbatim in GenerateProductionHtml, so preview and
            // output match only while both copies stay identical.
            string template = "<!DOCTYPE html>\r\n<html>\r\n<head>\r\n    <meta charset=\"utf-8\">\r\n    <meta name=\"viewport\" content=\"width=device-width,initial-scale=1.0\" />\r\n    <title>サンプル研究会</title>\r\n    <link rel=\"preconnect\" href=\"https://fonts.googleapis.com\">\r\n    <link rel=\"preconnect\" href=\"https://fonts.gstatic.com\" crossorigin>\r\n    <link href=\"https://fonts.googleapis.com/css2?family=RocknRoll+One&display=swap\" rel=\"stylesheet\">\r\n    {CssLinkOrStyle}\r\n</head>\r\n<body>\r\n<div id=\"hamburger\">\r\n    <span></span>\r\n    <span></span>\r\n    <span></span>\r\n</div>\r\n{Sidebar}\r\n<main>\r\n    <header style=\"padding-top: 40px;\">\r\n        <a href=\"/index.html\">\r\n        <img src=\"/image/site_logo.png\" style=\"display: block; margin: 0 auto;\">\r\n        </a>\r\n        <p class=\"right\">Last Update 2025/04/22<br>\r\n        <a href=\"/whatsnew.html\">更新履歴</a></p>\r\n    </header>\r\n    \r\n    {Content}\r\n    <footer><p><a href=\"/about.html\">このサイトについて</a></p>\r\n    <p>Copyright © 2026 サンプル研究会 Web係<br>Since 2001/03/01</p></footer>\r\n</main>\r\n<script>\r\ndocument.getElementById('hamburger').onclick = function()\r\n{\r\n    document.getElementById('side').classList.toggle('open');\r\n};\r\n</script>\r\n</body>\r\n</html>";
            // Content goes in last because HtmlEncode leaves braces intact. A block whose text
            // reads {Sidebar} therefore stays literal, whereas substituting content first would
            // let the later Replace calls expand it.
            return template.Replace("{CssLinkOrStyle}", headHtml)
                            .Replace("{Sidebar}", sidebarHtml)
                            .Replace("{Content}", contentHtml);
        }

        /// <summary>
        /// If linkReplacer is not null, it is applied to every non-empty block link and image URL.
        /// If it is null, URLs are left as entered.
        /// </summary>
        public static string GenerateProductionHtml(IEnumerable<BlockData> blocks, System.Func<string, string> linkReplacer)
        {
            string headHtml = "<link rel=\"stylesheet\" href=\"/css/haze.css\">";
            // The iframe keeps id 'side', so the hamburger script and the sidebar CSS rules still
            // find it.
            string sidebarHtml = "<iframe id=\"side\" src=\"/menu.html\"></iframe>";
            string contentHtml = GenerateContentHtml(blocks, true, linkReplacer);
            string template = "<!DOCTYPE html>\r\n<html>\r\n<head>\r\n    <meta charset=\"utf-8\">\r\n    <meta name=\"viewport\" content=\"width=device-width,initial-scale=1.0\" />\r\n    <title>サンプル研究会</title>\r\n    <link rel=\"preconnect\" href=\"https://fonts.googleapis.com\">\r\n    <link rel=\"preconnect\" href=\"https://fonts.gstatic.com\" crossorigin>\r\n    <link href=\"https://fonts.googleapis.com/css2?family=RocknRoll+One&display=swap\" rel=\"stylesheet\">\r\n    {CssLinkOrStyle}\r\n</head>\r\n<body>\r\n<div id=\"hamburger\">\r\n    <span></span>\r\n    <span></span>\r\n    <span></span>\r\n</div>\r\n{Sidebar}\r\n<main>\r\n    <header style=\"padding-top: 40px;\">\r\n        <a href=\"/index.html\">\r\n        <img src=\"/image/site_logo.png\" style=\"display: block; margin: 0 auto;\">\r\n        </a>\r\n        <p class=\"right\">Last Update 2025/04/22<br>\r\n        <a href=\"/whatsnew.html\">更新履歴</a></p>\r\n    </header>\r\n    \r\n    {Content}\r\n    <footer><p><a href=\"/about.html\">このサイトについて</a></p>\r\n    <p>Copyright © 2026 サンプル研究会 Web係<br>Since 2001/03/01</p></footer>\r\n</main>\r\n<script>\r\ndocument.getElementById('hamburger').onclick = function()\r\n{\r\n    document.getElementById('side').classList.toggle('open');\r\n};\r\n</script>\r\n</body>\r\n</html>";
            return template.Replace("{CssLinkOrStyle}", headHtml)
                            .Replace("{Sidebar}", sidebarHtml)
                            .Replace("{Content}", contentHtml);
        }

        /// <summary>
        /// Renders blocks in input order, one styled element each, optionally wrapped in a link,
        /// with each element on its own line. URL rewriting needs both isBuildMode and a non-null
        /// linkReplacer, and empty URLs never reach the replacer. The blocks argument must not be
        /// null because foreach dereferences it; an empty sequence yields an empty string.
        /// </summary>
        private static string GenerateContentHtml(IEnumerable<BlockData> blocks, bool isBuildMode, System.Func<string, string> linkReplacer)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var block in blocks)
            {
                // For example, FontSize 18, MarginTop 10, MarginBottom 5 and Padding 8 give
                // "font-size:18px; … margin:10px 0 5px 0; padding:8px;". Colors are inserted as
                // given, so they must already be valid CSS color text. The trailing semicolon lets
                // further rules be appended directly.
                string style = $"font-size:{block.FontSize}px; color:{block.TextColor}; background-color:{block.BgColor}; " +
                               $"margin:{block.MarginTop}px 0 {block.MarginBottom}px 0; padding:{block.Padding}px;";

                // Card blocks get rounded corners and a shadow added to the same inline style,
                // around the background color set above.
                if (block.IsCardStyle)
                {
                    style += "border-radius: 10px; box-shadow: 0 4px 6px rgba(0,0,0,0.1);";
                }

                string innerHtml = "";
                // The link is resolved before the type branch, so text blocks and image blocks are
                // both wrapped the same way below.
                string targetUrl = block.LinkUrl;

                if (isBuildMode && !string.IsNullOrEmpty(targetUrl) && linkReplacer != null)
                {
                    targetUrl = linkReplacer(targetUrl);
                }

                if (block.Type == BlockType.Image)
                {
                    string src = block.ImageUrl;
                    // Image sources use the same rewrite condition as links. An empty source skips
                    // the replacer and yields an img with an empty src.
                    if (isBuildMode && !string.IsNullOrEmpty(src) && linkReplacer != null)
                    {
                        src = linkReplacer(src);
                    }

                    // Attribute-encoding stops quotes, ampersands and angle brackets in the URL
                    // from breaking the tag. The fixed style centres the image and limits it to
                    // the block width.
                    innerHtml = $"<img src='{HttpUtility.HtmlAttributeEncode(src)}' style='max-width:100%; display:block; margin:0 auto;'>";
                }
                else
                {
                    // Encoding runs before newlines become br tags, so user text cannot add markup
                    // while the inserted tags survive. Reversing the order would show a literal
                    // "&lt;br&gt;". A CRLF line end leaves its carriage return before the tag.
                    innerHtml = HttpUtility.HtmlEncode(block.Text).Replace("\n", "<br>");
                }

                // H1 maps to h2 and H2 maps to h3, so the page's h2 and h3 rules apply. Every
                // other value keeps a plain div.
                string tag = "div";
                if (block.Heading == HeadingType.H1) tag = "h2";
                if (block.Heading == HeadingType.H2) tag = "h3";

                // The style is attribute-encoded as well, so a color containing a quote cannot end
                // the style attribute early.
                string elementHtml = $"<{tag} style='{HttpUtility.HtmlAttributeEncode(style)}'>{innerHtml}</{tag}>";

                // A non-empty URL wraps the whole element in a link. display:block makes the full
                // block width clickable, and text-decoration:none removes the underline from its
                // contents.
                if (!string.IsNullOrEmpty(targetUrl))
                {
                    elementHtml = $"<a href='{HttpUtility.HtmlAttributeEncode(targetUrl)}' style='text-decoration:none; display:block;'>{elementHtml}</a>";
                }

                sb.AppendLine(elementHtml);
            }
            return sb.ToString();
        }
    }
}
