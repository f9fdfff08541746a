// Stand-in for the Blazorise.QRCode component (Blazorise is not to be used here): renders an <img> whose PNG
// QRCoder makes from Value at the error-correction level and module size given.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using QRCoder;

namespace Blazorise.QRCode;

public enum EccLevel
{
    L,
    M,
    Q,
    H
}

public class QRCode : ComponentBase
{
    [Parameter] public string Value { get; set; } = string.Empty;

    [Parameter] public string? Alt { get; set; }

    [Parameter] public EccLevel EccLevel { get; set; } = EccLevel.M;

    [Parameter] public int PixelsPerModule { get; set; } = 10;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var png = PngByteQRCodeHelper.GetQRCode(Value, (QRCodeGenerator.ECCLevel)EccLevel, PixelsPerModule);
        builder.OpenElement(0, "img");
        builder.AddAttribute(1, "src", "data:image/png;base64," + Convert.ToBase64String(png));
        builder.AddAttribute(2, "alt", Alt);
        builder.CloseElement();
    }
}
