/*
 * Renders lists of blocks through the preview and production HTML generators and checks the exact
 * markup strings. Also checks that changing a heading drives the font size, and that blocks
 * survive a System.Text.Json round trip in the two shapes the existing comments name. Each test
 * builds its own blocks and shares no state.
 */
using System.Text.Json;
using ObraLio.Models;
using ObraLio.Services;
using Xunit;

namespace ObraLio.Tests;

public class JobTests
{
    [Fact]
    public void Preview_InlinesStyleAndMenu_AndRendersBlocksAsEntered()
    {
        var blocks = new List<BlockData>
        {
            new() { Type = BlockType.Text, Heading = HeadingType.H1, Text = "a<b\nline2", LinkUrl = "page.html" },
            new() { Type = BlockType.Image, ImageUrl = "img/a.png", IsCardStyle = true },
        };
        string html = HtmlGenerator.GeneratePreviewHtml(blocks);

        Assert.Contains("<style>", html);
        Assert.Contains("<div id='side'", html);
        // The hamburger shows at every width where the sidebar is hidden.
        const string narrow = "@media (max-width: 799px) { #side { display: none; } #hamburger { display: block; }";
        Assert.Contains(narrow, html);
        // The same rule must appear in ResourceStore.HazeCss, so the preview and the published
        // stylesheet stay in step; editing only one of them fails here.
        Assert.Contains(narrow, ResourceStore.HazeCss);
        Assert.Contains("<a href='page.html' style='text-decoration:none; display:block;'><h2 style=", html);
        // Text is HTML-escaped and newlines become br tags, so "a<b\nline2" renders as
        // "a&lt;b<br>line2".
        Assert.Contains(">a&lt;b<br>line2</h2></a>", html);
        // Single throws unless exactly one line holds the img tag, so the image element must stay
        // on its own line.
        string imageLine = html.Split('\n').Single(l => l.Contains("<img src='img/a.png'"));
        Assert.Contains("padding:10px;border-radius: 10px; box-shadow: 0 4px 6px rgba(0,0,0,0.1);", imageLine);

        // Only sizes are set here; the margins map to the top-right-bottom-left shorthand, so 8
        // and 12 render as "8px 0 12px 0".
        string one = HtmlGenerator.GeneratePreviewHtml(new[] { new BlockData { FontSize = 16, MarginTop = 8, MarginBottom = 12, Padding = 4 } });
        Assert.Contains("<div style='font-size:16px; color:#000000; background-color:transparent; margin:8px 0 12px 0; padding:4px;'></div>", one);
    }

    [Fact]
    public void Build_RewritesRelativeLinksAndImages_AndLinksSiteFiles()
    {
        var asked = new List<string>();
        // As Build_Click's replacer: http and // pass through, any other path is rewritten.
        Func<string, string> replacer = url =>
        {
            asked.Add(url);
            return url.StartsWith("http") || url.StartsWith("//") ? url : "/site/" + url;
        };
        var blocks = new List<BlockData>
        {
            new() { Text = "rel", LinkUrl = "page.html" },
            new() { Type = BlockType.Image, ImageUrl = "img/a.png" },
            new() { Text = "abs", LinkUrl = "http://example.com/" },
            new() { Text = "plain" },
        };
        string html = HtmlGenerator.GenerateProductionHtml(blocks, replacer);

        Assert.Contains("<a href='/site/page.html'", html);
        Assert.Contains("<img src='/site/img/a.png'", html);
        Assert.Contains("<a href='http://example.com/'", html);
        // The replacer runs once per link or image URL, in block order, and absolute URLs are
        // passed to it too; a block without a link never reaches it.
        Assert.Equal(new[] { "page.html", "img/a.png", "http://example.com/" }, asked);
        Assert.DoesNotContain("<a", html.Split('\n').Single(l => l.Contains(">plain<")));
        Assert.Contains("<link rel=\"stylesheet\" href=\"/css/haze.css\">", html);
        Assert.Contains("<iframe id=\"side\" src=\"/menu.html\"></iframe>", html);
        // Production pages link the shared stylesheet and load the menu in an iframe instead of
        // inlining either.
        Assert.DoesNotContain("<style>", html);

        // A null replacer leaves every URL as entered instead of throwing.
        string unchanged = HtmlGenerator.GenerateProductionHtml(blocks, null!);
        Assert.Contains("<a href='page.html'", unchanged);
        Assert.Contains("<img src='img/a.png'", unchanged);
    }

    [Fact]
    public void Heading_SetsFontSize_AndNoneKeepsHandPickedSize()
    {
        var block = new BlockData { Heading = HeadingType.H1 };
        // H1 gives 32, H2 gives 24 and None gives 16.
        Assert.Equal(32, block.FontSize);
        block.Heading = HeadingType.H2;
        Assert.Equal(24, block.FontSize);
        block.Heading = HeadingType.None;
        Assert.Equal(16, block.FontSize);
        block.FontSize = 18;
        block.Heading = HeadingType.None;
        // None resets to 16 only when it follows a heading; after a hand-picked 18 it leaves the
        // size alone.
        Assert.Equal(18, block.FontSize);
    }

    [Fact]
    public void ProjectFileAndClipboard_KeepEveryProperty()
    {
        var blocks = new List<BlockData>
        {
            new() { Type = BlockType.Text, Heading = HeadingType.H1, Text = "見出し\nline", LinkUrl = "a.html", TextColor = "#ff0000", BgColor = "#eeeeee", MarginTop = 3, MarginBottom = 5, Padding = 7, IsCardStyle = true },
            new() { Type = BlockType.Image, Heading = HeadingType.H2, ImageUrl = "img/b.png", FontSize = 18 },
        };
        // Set after the initializer, whose Heading setter stored 32; loading must keep 40 rather
        // than let Heading overwrite it.
        blocks[0].FontSize = 40;

        // As Save_Click writes and Open_Click reads a project file.
        string json = JsonSerializer.Serialize(blocks, new JsonSerializerOptions { WriteIndented = true });
        var loaded = JsonSerializer.Deserialize<List<BlockData>>(json)!;
        // As Ctrl+C copies and Ctrl+V pastes a block.
        var pasted = JsonSerializer.Deserialize<BlockData>(JsonSerializer.Serialize(blocks[0]))!;

        Assert.Equal(40, loaded[0].FontSize);
        // Every public property is compared by reflection, so any property that fails to
        // round-trip breaks this test.
        foreach (var (expected, actual) in blocks.Zip(loaded).Append((blocks[0], pasted)))
            foreach (var property in typeof(BlockData).GetProperties())
                Assert.Equal(property.GetValue(expected), property.GetValue(actual));
    }
}
