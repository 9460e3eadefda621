/*
 * Generates a four-character verification code and renders a given code as a noisy GIF image.
 * GenerateCheckCode draws random bytes from a cryptographic generator; CreateCheckCodeImage draws
 * lines, gradient text, random pixels and a border on a bitmap sized to the code length and
 * returns the encoded image in a MemoryStream.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Web;

namespace TALDETOR.Utils
{
    public class ImageHelper
    {
        /// <summary>
        /// 生成随机数
        /// </summary>
        public static string GenerateCheckCode()
        {
            int number;
            char code;
            string checkCode = String.Empty;

            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < 4; i++)
                {
                    rng.GetBytes(buffer);
                    // Masking with int.MaxValue clears the sign bit, so number is never negative;
                    // even numbers give a digit and odd ones a letter, e.g. 24 gives '0'+12%10 =
                    // '2' and 37 gives 'A'+18%26 = 'S'.
                    number = BitConverter.ToInt32(buffer, 0) & int.MaxValue;
                    if (number % 2 == 0)
                        code = (char)('0' + (number / 2 % 10));
                    else
                        code = (char)('A' + (number / 2 % 26));
                    checkCode += code.ToString();
                }
            }

            return checkCode;
        }

        /// <summary>
        /// 创建验证码图片
        /// </summary>
        /// <param name="checkCode"></param>
        public static MemoryStream CreateCheckCodeImage(string checkCode)
        {
            // 图片大小
            Bitmap bitmap = new Bitmap((int)Math.Ceiling((checkCode.Length * 20.5)), 30);
            Graphics graph = Graphics.FromImage(bitmap);
            try
            {
                Random random = new Random();

                //清空图片背景色
                graph.Clear(Color.White);
                //画图片的干扰线
                for (int i = 0; i < 5; i++)
                {
                    // Line ends are picked anywhere within the bitmap, which is ceil(length ×
                    // 20.5) by 30 pixels, so four characters give 82 by 30.
                    int x1 = random.Next(bitmap.Width);
                    int x2 = random.Next(bitmap.Width);
                    int y1 = random.Next(bitmap.Height);
                    int y2 = random.Next(bitmap.Height);

                    using (Pen pen = new Pen(Color.Silver))
                        graph.DrawLine(pen, x1, y1, x2, y2);
                }
                using (Font font = new System.Drawing.Font("Arial", 14, System.Drawing.FontStyle.Italic))
                using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, bitmap.Width, bitmap.Height), Color.Blue, Color.DarkRed, 1.2f, true))
                    graph.DrawString(checkCode, font, brush, 18, 5);
                //画图片的前景干扰点
                for (int i = 0; i < 50; i++)
                {
                    int x = random.Next(bitmap.Width);
                    int y = random.Next(bitmap.Height);

                    // Random.Next() gives a non-negative int used as a packed ARGB value, so the
                    // alpha of each dot varies.
                    bitmap.SetPixel(x, y, Color.FromArgb(random.Next()));
                }
                //画图片的边框线
                using (Pen pen = new Pen(Color.Silver))
                    graph.DrawRectangle(pen, 0, 0, bitmap.Width - 1, bitmap.Height - 1);
                // 保存图片数据
                MemoryStream stream = new MemoryStream();

                // After Save the stream's position is at its end, so a reader must seek to 0
                // first; the graphics and bitmap are disposed in finally while the stream stays
                // open for the caller, and any drawing error returns null.
                bitmap.Save(stream, ImageFormat.Gif);
                return stream;
            }
            catch
            {
                return null;
            }
            finally
            {
                graph.Dispose();
                bitmap.Dispose();
            }
        }
    }
}
