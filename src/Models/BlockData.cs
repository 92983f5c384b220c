/*
 * Holds one page block's content and styling, raising PropertyChanged on every property set so
 * bindings and the editor's preview refresh follow each edit. Changing Heading also resets
 * FontSize.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ObraLio.Models;

public class BlockData : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;
    /// <summary>
    /// CallerMemberName fills in the calling property's name, so each setter raises a notification
    /// for itself.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string name = null!) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

    private string _text = "";
    public string Text { get => _text; set { _text = value; OnPropertyChanged(); } }
    private string _imageUrl = "";
    public string ImageUrl { get => _imageUrl; set { _imageUrl = value; OnPropertyChanged(); } }
    private string _linkUrl = "";
    public string LinkUrl { get => _linkUrl; set { _linkUrl = value; OnPropertyChanged(); } }

    private BlockType _type;
    private HeadingType _heading;

    public BlockType Type
    {
        get => _type;
        set { _type = value; OnPropertyChanged(); }
    }

    public HeadingType Heading
    {
        get => _heading;
        set 
        { 
            _heading = value; 
            OnPropertyChanged(); 
            // Runs after the Heading notification; any FontSize it sets raises its own
            // notification through that setter.
            UpdateFontSizeFromHeading();
        }
    }

    private double _fontSize = 16;
    public double FontSize { get => _fontSize; set { _fontSize = value; OnPropertyChanged(); } }

    private string _textColor = "#000000";
    public string TextColor { get => _textColor; set { _textColor = value; OnPropertyChanged(); } }

    private string _bgColor = "transparent";
    public string BgColor { get => _bgColor; set { _bgColor = value; OnPropertyChanged(); } }

    private int _marginTop = 0;
    private int _marginBottom = 10;
    private int _padding = 10;
    private bool _isCardStyle;

    public int MarginTop { get => _marginTop; set { _marginTop = value; OnPropertyChanged(); } }
    public int MarginBottom { get => _marginBottom; set { _marginBottom = value; OnPropertyChanged(); } }
    public int Padding { get => _padding; set { _padding = value; OnPropertyChanged(); } }
    public bool IsCardStyle { get => _isCardStyle; set { _isCardStyle = value; OnPropertyChanged(); } }

    private void UpdateFontSizeFromHeading()
    {
        if (Heading == HeadingType.H1) { FontSize = 32; return; }
        if (Heading == HeadingType.H2) { FontSize = 24; return; }
        // H1 and H2 force fixed sizes; None drops back to 16 only from above 20, so H2 (24) then
        // None gives 16 while a custom 18 stays 18. Values other than these three leave FontSize
        // alone.
        if (Heading == HeadingType.None && FontSize > 20) FontSize = 16;
    }

    // 独立性を保つためのクローン機能
    public BlockData Clone() => (BlockData)this.MemberwiseClone();
}
