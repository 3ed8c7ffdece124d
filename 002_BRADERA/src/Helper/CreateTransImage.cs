/*
 * Fades an image toward a background color: a color matrix scales each pixel's alpha by
 * transparency, and the image is drawn with it over a bitmap filled with BackColor. The Image
 * overload copies its input into a new Bitmap and calls the Bitmap overload.
 */
namespace BRADERA.Helper
{
	using System.Drawing;
	using System.Drawing.Imaging;

	public class CreateTransImage
	{
		public CreateTransImage()
		{
			
		}
		/// <summary>
		/// 画像を透明化（嘘）してます
		/// </summary>
		public static Bitmap GetImege(Image image, float transparency, Color BackColor)
		{
			//Imageの16,8bitpixelの画像以外、透明色が操作できない
			Bitmap img=new Bitmap(image);
			return GetImege(img , transparency, BackColor);
			
		}
		/// <summary>
		/// 画像を透明化（嘘）してます
		/// </summary>
		public static Bitmap GetImege(Bitmap newBitmap, float transparency, Color BackColor)
		{
			//カラーマトリクスオブジェクト作成
			float[][] matrix = {
							new float[] {1, 0, 0, 0, 0},
							new float[] {0, 1, 0, 0, 0},
							new float[] {0, 0, 1, 0, 0},
							new float[] {0, 0, 0, transparency, 0},
							new float[] {0, 0, 0, 0, 1}};
			// Only the fourth diagonal entry differs from identity, so with transparency 0.3 an
			// opaque pixel is drawn at 30% over the background color.
			ColorMatrix cMatrix = new ColorMatrix(matrix);
			ImageAttributes ia = new ImageAttributes();
			
			//カラーマトリクス設定
			ia.SetColorMatrix(cMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

			//画像サイズ設定
			Bitmap new2Bitmap = new Bitmap(newBitmap.Width,newBitmap.Height);
			//※new Bitmapは元となる大きさを設定してます

			Graphics g = Graphics.FromImage(new2Bitmap);

			try
			{
				SolidBrush sb = new SolidBrush(BackColor);

				//描画する矩形範囲をコントロールのサイズにするコード
				g.FillRectangle(sb, 0, 0, new2Bitmap.Width, new2Bitmap.Height);
				g.DrawImage(newBitmap,
					new Rectangle(0, 0, newBitmap.Width, newBitmap.Height),
					0, 0, newBitmap.Width, newBitmap.Height,
					GraphicsUnit.Pixel, ia);
				return new2Bitmap;
			}
			finally
			{
				// The finally block disposes the Graphics even after the return; the returned
				// bitmap belongs to the caller.
				if(g!=null)
				{
					g.Dispose();
				}
			}
		}
	}
}
