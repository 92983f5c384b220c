/*
 * Editor window that keeps an ordered list of page blocks, the selected block, and a WebView2
 * preview rebuilt from the whole list. Every change to the list (add, paste, delete, open, undo)
 * goes through the CollectionChanged handler, which stores a JSON snapshot for undo unless an undo
 * is restoring, then re-renders. Edits inside a block refresh the preview through per-block
 * handlers that are attached wherever a block enters the list. Projects are saved and opened as
 * JSON, and a build step writes final HTML after the user can rewrite relative resource paths.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.Json;
using ObraLio.Models;
using ObraLio.Services;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using ObraLio.Utils;

namespace ObraLio;

public partial class MainWindow : Window, INotifyPropertyChanged
{
    private BlockData _selectedBlock;
    public BlockData SelectedBlock
    {
        get => _selectedBlock;
        set
        {
            _selectedBlock = value;
            OnPropertyChanged(nameof(SelectedBlock));
            // The property panel is enabled only while a block is selected, so clearing the
            // selection after a delete or load disables editing.
            if (PropertyPanel != null) PropertyPanel.IsEnabled = value != null;
        }
    }
    public ObservableCollection<BlockData> Blocks { get; set; } = new ObservableCollection<BlockData>();
    /// <summary>
    /// Each entry is the whole block list as JSON, taken at start and after each list change, so the
    /// top entry is the current list. Undo drops it and restores the entry under it.
    /// </summary>
    private Stack<string> _undoStack = new Stack<string>();
    private const int MAX_UNDO = 20;
    private bool _isUndoOperation = false;

    public MainWindow()
    {
        InitializeComponent();
        DataContext = this;
        // Startup continues asynchronously; until the WebView2 core exists, UpdatePreview returns
        // without rendering.
        InitializeWebView();
        // Each single Clear or Add during a load or undo also lands here; undo sets the flag so
        // the list it restores is not pushed back onto the stack.
        Blocks.CollectionChanged += (s, e) =>
        {
            if (!_isUndoOperation) PushUndo();
            UpdatePreview();
        };
        // Seeds the stack with the starting list so the first undo has a base entry, which
        // Undo_Click never pops.
        PushUndo();
    }

    private async void InitializeWebView()
    {
        try
        {
            await webView.EnsureCoreWebView2Async();
            // Renders any blocks that were added before the core became available.
            UpdatePreview();
        }
        catch (Exception ex) { MessageBox.Show($"WebView2の初期化に失敗しました: {ex.Message}"); }
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    protected void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

    private void AddBlock(BlockType type)
    {
        var newBlock = new BlockData
        {
            Type = type,
            Text = type == BlockType.Text ? "" : "画像の説明",
            ImageUrl = type == BlockType.Image ? "https://via.placeholder.com/300" : ""
        };
        // Edits to a block's fields only refresh the preview; they add no undo entries, which are
        // taken on list changes alone.
        newBlock.PropertyChanged += (s, e) => UpdatePreview();

        // The new block goes directly after the selection, e.g. a selection at index 2 inserts at
        // 3; with nothing selected it is appended.
        if (SelectedBlock != null)
        {
            int idx = Blocks.IndexOf(SelectedBlock);
            Blocks.Insert(idx + 1, newBlock);
        }
        else Blocks.Add(newBlock);

        SelectedBlock = newBlock;
        // Scrolling is queued on the dispatcher so it runs after the current insert and selection
        // work has been handled.
        Dispatcher.InvokeAsync(() => BlockListBox.ScrollIntoView(newBlock));
    }

    private void AddText_Click(object sender, RoutedEventArgs e) => AddBlock(BlockType.Text);
    private void AddImage_Click(object sender, RoutedEventArgs e) => AddBlock(BlockType.Image);
    private void Delete_Click(object sender, RoutedEventArgs e) { if (SelectedBlock != null) { Blocks.Remove(SelectedBlock); SelectedBlock = null; } }

    private void UpdatePreview()
    {
        if (webView?.CoreWebView2 == null) return;
        string html = HtmlGenerator.GeneratePreviewHtml(Blocks);
        webView.NavigateToString(html);
    }

    private void PushUndo()
    {
        string json = JsonSerializer.Serialize(Blocks);
        _undoStack.Push(json);
    }

    private void Undo_Click(object sender, RoutedEventArgs e)
    {
        // Needs two entries: the top is the current list and the one below it is the state to
        // return to.
        if (_undoStack.Count > 1)
        {
            _undoStack.Pop();
            string json = _undoStack.Peek();
            _isUndoOperation = true;
            var restored = JsonSerializer.Deserialize<List<BlockData>>(json);
            if (restored != null)
            {
                Blocks.Clear();
                SelectedBlock = null;
                foreach (var b in restored)
                {
                    // Deserialized blocks are new objects with no listeners, so preview handlers
                    // are attached again.
                    b.PropertyChanged += (s, args) => UpdatePreview();
                    Blocks.Add(b);
                }
            }
            _isUndoOperation = false;
            UpdatePreview();
        }
    }

    private void Save_Click(object sender, RoutedEventArgs e)
    {
        var sfd = new SaveFileDialog { Filter = "LANRITO Project (*.lanrito)|*.lanrito" };
        if (sfd.ShowDialog() == true)
        {
            // Indented JSON of the full list; Open_Click reads the same shape back.
            string json = JsonSerializer.Serialize(Blocks, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(sfd.FileName, json);
            MessageBox.Show("保存しました");
        }
    }

    private void Open_Click(object sender, RoutedEventArgs e)
    {
        var ofd = new OpenFileDialog { Filter = "LANRITO Project (*.lanrito)|*.lanrito" };
        if (ofd.ShowDialog() == true)
        {
            string json = File.ReadAllText(ofd.FileName);
            List<BlockData>? loaded;
            // Malformed JSON is reported and leaves the current list as it was; a file holding
            // JSON null also leaves it as it was.
            try { loaded = JsonSerializer.Deserialize<List<BlockData>>(json); }
            catch (JsonException ex) { MessageBox.Show($"ファイルの読み込みに失敗しました: {ex.Message}"); return; }
            if (loaded != null)
            {
                // Unlike undo, this Clear and each Add below pass through the list handler
                // normally, so each one pushes an undo entry.
                Blocks.Clear();
                SelectedBlock = null;
                foreach (var b in loaded) { b.PropertyChanged += (s, args) => UpdatePreview(); Blocks.Add(b); }
            }
        }
    }

    private void Build_Click(object sender, RoutedEventArgs e)
    {
        var sfd = new SaveFileDialog { Filter = "HTML File (*.html)|*.html", FileName = "index.html" };
        if (sfd.ShowDialog() == true)
        {
            // Each URL the generator hands over that starts with http or // passes unchanged; any
            // other, e.g. images/a.png, opens a dialog prefilled with it, and cancelling keeps the
            // original.
            string finalHtml = HtmlGenerator.GenerateProductionHtml(Blocks, originalUrl => {
                if (originalUrl.StartsWith("http") || originalUrl.StartsWith("//")) return originalUrl;
                var input = new InputDialog($"リンク先をサーバーパスに書き換えてください。\n元パス: {originalUrl}", originalUrl);
                return input.ShowDialog() == true ? input.ResultText : originalUrl;
            });
            File.WriteAllText(sfd.FileName, finalHtml);
            MessageBox.Show("ビルド完了！HTMLを生成しました。");
        }
    }

    private void Window_KeyDown(object sender, KeyEventArgs e)
    {
        // Only keys pressed with Control are handled; null sender and args are passed because the
        // click handlers do not read them.
        if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
        {
            switch (e.Key)
            {
                case Key.S: Save_Click(null, null); break;
                case Key.Z: Undo_Click(null, null); break;
                // Copy puts the selected block's JSON on the clipboard, the same format that paste
                // parses.
                case Key.C: if (SelectedBlock != null) Clipboard.SetText(JsonSerializer.Serialize(SelectedBlock)); break;
                case Key.V:
                    if (Clipboard.ContainsText())
                    {
                        try
                        {
                            // Clipboard text that is not block JSON throws and is swallowed by the
                            // empty catch.
                            var b = JsonSerializer.Deserialize<BlockData>(Clipboard.GetText());
                            if (b != null) {
                                b.PropertyChanged += (s, args) => UpdatePreview();
                                // With three blocks and none selected, idx is 3 and the block is
                                // appended.
                                int idx = SelectedBlock != null ? Blocks.IndexOf(SelectedBlock) + 1 : Blocks.Count;
                                Blocks.Insert(idx, b);
                                SelectedBlock = b;
                            }
                        } catch {}
                    }
                    break;
            }
        }
    }

    private void BlockListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Selection changes that leave no BlockData selected do not reset SelectedBlock.
        if (BlockListBox.SelectedItem is BlockData bd) SelectedBlock = bd;
    }
}
