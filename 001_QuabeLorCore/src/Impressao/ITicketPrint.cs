/*
 * Internal ticket drawing contract: each call places a line, text, QR code or bitmap in a box
 * given by x, y, width and height.
 */
namespace QuabeLor.Core.Impressao
{
  internal interface ITicketPrint
  {
    void AddLine(int x, int y, int width, int height);
    void AddText(int x, int y, int width, int height, string s);
    void AddText(int x, int y, int width, int height, string s, int fontSize);
    void AddQRCode(int x, int y, int width, int height, string qrCode);
    void AddBitmap(int x, int y, int width, int height, string urlImage);
  }
}
