/*
 * Holds the static pieces of one web page as string constants: a stylesheet, a navigation menu
 * fragment and a page skeleton with brace slots. Nothing here fills the slots. Whoever builds a
 * page replaces {CssLinkOrStyle}, {Sidebar} and {Content} in BaseTemplate. The style rules for
 * #side, #hamburger and main are written to fit the skeleton's layout. In these verbatim strings,
 * doubled quotes become single double-quote characters in the output.
 */
namespace ObraLio.Services;

/// <summary>
/// Only constants live here. Because C# inlines const strings into the assemblies that use them, an
/// edited value reaches another assembly only after that assembly is rebuilt.
/// </summary>
public static class ResourceStore
{
    public const string HazeCss = @"
@charset ""utf-8"";
body { color: #000000; background-color: #ffcc6640; margin: 0.5em; font-family: ""RocknRoll One"", sans-serif; font-weight: 400; line-height: 1.8; font-size: 16px; }
body::after { clear: both; }
a { text-decoration: none; font-weight: bold; padding: 0 0.2em; }
a[href^=""http://""]:not([href^=""http://www.club-site.example/""])::after { content: url(""/image/exlink.png""); margin: 0.2em; }
a[href$="".pdf""]::after { content: "" [PDF]""; font-size: small; color: silver; }
a:link { color:#33c; }
a:visited { color:#63c; }
header { text-align: center; padding-top: 10px; padding-bottom: 10px; }
header img { width: 95%; height: auto; }
header p { margin: 6px 0; font-size: 1.1rem; color: #445; }
header h1 { font-size: 2.5rem; font-weight: 700; margin: 10px 0 20px; color: #223; }
header .right { text-align: right; font-size: 0.9rem; color: #666; margin-top: 10px; }
hr { margin: 1.5em; }
h1 { text-align: center; margin: 0.5em 0; }
section { margin: 1em; }
main { padding:0 20%; padding:0 calc(25% - 5em); box-sizing: border-box; }
#side { width: 240px; height: 100vh; border: none; position: fixed; left: 0; top: 0; background: #f7f7f7; box-shadow: 2px 0 8px rgba(0,0,0,0.1); overflow-y: auto; }
main { margin-left: 240px; padding: 20px; }
input { height: 1.5em; box-sizing: content-box; vertical-align: bottom; }
.numbering { counter-reset: num 0; }
.numbering h2::before { counter-increment: num; content: counter(num) "". ""; }
.center { text-align: center; margin: 1em auto; }
.ret { font-family: ""Courier New"", monospace; font-size: 1.8rem; }
.pict { font-family: -webkit-pictograph; }
.list { width: 100%; border-collapse: collapse; margin: 1em auto; }
.list th { text-align: center; min-width: 5em; border: solid 1px #336; background-color: #ddd; padding: 0.1em 0.2em; }
.list td { border: solid 1px #336; background-color: #fff; padding: 0.1em 0.2em; }
.archive { max-width: 46em; }
.archive td { text-align: center; }
.archive td:nth-last-child(1) { text-align: right; }
.archive td:nth-last-child(2) { text-align: left; }
p { margin: 0.8em 0; }
main iframe { width: 100%; height: 320px; border: 3px solid #ffcc66; border-radius: 8px; background: #ffffff; box-shadow: 0 2px 8px rgba(0,0,0,0.15); margin: 1.5rem 0; }
main iframe body { font-size: 1rem; line-height: 1.7; }
h3 { border-bottom: 2px solid #ffcc66; padding-bottom: 6px; margin-top: 40px; font-size: 2rem; font-weight: 700; }
h3.new { color: #000000; background: linear-gradient(90deg, #ffcc66, #ffcc6640, #ffcc66); }
h4 { margin: 0.2em 0; }
.table { background: #ffcc66aa; padding: 1.2rem 1.5rem; border-radius: 10px; margin: 1.2rem 0; box-shadow: 0 2px 8px rgba(0,0,0,0.15); transition: transform 0.15s ease, box-shadow 0.15s ease; }
.table h4 { margin: 0 0 0.4rem; font-size: 1.5rem; font-weight: 700; }
.table:hover { transform: translateY(-3px); background: #ffcc66; box-shadow: 0 4px 14px rgba(0,0,0,0.12); }
.table p { margin: 0; color: #445; line-height: 1.6; }
.table>* { margin: 0 0.5em; }
.right { text-align: right; }
i { font-family: ""RocknRoll One"", sans-serif; }
em { font-style: normal; font-weight: bold; }
nav { line-height: 120%; padding: 1em 0; }
h5 { color: #000000; font-size: large; background: linear-gradient(90deg, #ffcc66, #ffcc6640, #ffcc66); margin: 0.5em; padding: 0.5em; }
h5::before { content: ""■ "" }
h5::after { content: "" ■"" }
@media (max-width: 799px) { #side { display: none; } }
@media (min-width: 800px) { #side { float: left; width: 25%; height: 100%; position: fixed; } #side+main { float: right; width: 75%; } }
#hamburger { display: none; width: 30px; height: 22px; position: fixed; top: 15px; left: 15px; z-index: 1000; cursor: pointer; }
#hamburger span { display: block; height: 4px; background: #333; margin-bottom: 5px; border-radius: 2px; }
@media (max-width: 799px) { #side { display: none; } #hamburger { display: block; } #side.open { display: block; position: fixed; width: 70%; height: 100vh; background: #fff; z-index: 999; box-shadow: 2px 0 8px rgba(0,0,0,0.2); } main { margin-left: 0; } }
h1, h2, h3, h4 { line-height: 1.4; }
h2 { font-size: 2.2rem; font-weight: 700; margin: 50px 0 20px; color: #000000; border-left: 6px solid #ff1800; padding-left: 12px; }
h4 { font-size: 1.2rem; font-weight: 700; margin: 0 0 0.4rem; color: #000000; }
img { max-width: 100%; height: auto; }
";

    /// <summary>
    /// Navigation fragment made of a centred nav, a logo linking home, and three h5 group titles
    /// that the stylesheet frames with ■ marks and a gradient. Its root nav has no id, so the
    /// template's hamburger script, which looks for id "side", cannot find it unless something with
    /// that id wraps it. The blog and X links open in a new tab through target _blank.
    /// </summary>
    public const string MenuHtmlBody = @"
        <nav class=""center"">
        <header>
        <a href=""/index.html""><img src=""/image/club_logo.png"" style=""display: block; margin: 0 auto;""></a>
        </header>
        <h5>はじめに</h5>
        <p><a href=""/introduction.html"">サークル紹介</a></p>
        <p><a href=""/shinkan/2025.html"">2025年度 新歓活動</a></p>
        <p><a href=""/plan.html"">2025年度 活動予定</a></p>
        <h5>活動記録</h5>
        <p><a href=""/brog/"" target=""_blank"">ブログ</a></p>
        <p><a href=""https://twitter.com/sample_club"" target=""_blank"">X(旧Twitter)</a></p>
        <p><a href=""/archive/"">活動報告</a></p>
        <h5>その他</h5>
        <p><a href=""/archive.html"">アーカイブ</a></p>
        <p><a href=""/about.html"">このサイトについて</a></p>
        </nav>";

    /// <summary>
    /// Page skeleton with three literal brace slots: {CssLinkOrStyle}, {Sidebar} and {Content}. It
    /// is a plain constant, not an interpolated string, so the braces stay in the text until the
    /// caller replaces them. The closing script looks up the element with id "side" and toggles its
    /// "open" class, so whatever fills {Sidebar} must carry that id. If nothing on the page has it,
    /// the click handler fails on null. At 799px and narrower, the stylesheet shows #side only
    /// while "open" is set, so the hamburger is the only way to reach the menu there. The Google
    /// Fonts link supplies "RocknRoll One" for the stylesheet; without it, text falls back to
    /// sans-serif.
    /// </summary>
    public const string BaseTemplate = @"<!DOCTYPE html>
<html>
<head>
    <meta charset=""utf-8"">
    <meta name=""viewport"" content=""width=device-width,initial-scale=1.0"" />
    <title>サンプルゲーム同好会</title>
    <link rel=""preconnect"" href=""https://fonts.googleapis.com"">
    <link rel=""preconnect"" href=""https://fonts.gstatic.com"" crossorigin>
    <link href=""https://fonts.googleapis.com/css2?family=RocknRoll+One&display=swap"" rel=""stylesheet"">
    {CssLinkOrStyle}
</head>
<body>
<div id=""hamburger"">
    <span></span>
    <span></span>
    <span></span>
</div>
{Sidebar}
<main>
    <header style=""padding-top: 40px;"">
        <a href=""/index.html"">
        <img src=""/image/club_logo.png"" style=""display: block; margin: 0 auto;"">
        </a>
        <p class=""right"">Last Update 2025/04/22<br>
        <a href=""/whatsnew.html"">更新履歴</a></p>
    </header>
    
    {Content}
    <footer><p><a href=""/about.html"">このサイトについて</a></p>
    <p>Copyright © 2026 サンプルゲーム同好会 Web係<br>Since 2001/03/01</p></footer>
</main>
<script>
document.getElementById('hamburger').onclick = function()
{
    document.getElementById('side').classList.toggle('open');
};
</script>
</body>
</html>";

}
