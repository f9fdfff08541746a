namespace EZIDWeb.Shared.Models
{
    public class PhoneAuthNeededObjsModel
    {
        public MicrosoftQRCodeModel MicrosoftQRCode { get; set; } = new();
    }

    public class MicrosoftQRCodeModel
    {
        // base64 PNG of the code that the Microsoft Authenticator app scans
        public string QrCode { get; set; }
    }
}
