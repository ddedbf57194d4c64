using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace GifReverseConsole
{
	[StandardModule]
	internal sealed class Module1
	{
		[STAThread]
		public static void Main()
		{
			string text2 = Interaction.Command().Trim('"');
			if (text2.Length == 0)
			{
				Console.WriteLine("Usage: gr \"ImagePath\"");
				Pause();
				return;
			}

			Console.WriteLine("正在读取 " + text2 + " ...");
			var gifDecoder = new Gif.Components.GifDecoder();
			gifDecoder.Read(text2);
			var list = new List<Image>();
			checked
			{
				int num2 = gifDecoder.GetFrameCount() - 1;
				for (int i = 0; i <= num2; i++)
				{
					list.Add(gifDecoder.GetFrame(i));
				}
			}

			string text3 = Path.Combine(Path.GetDirectoryName(text2), Path.GetFileNameWithoutExtension(text2) + "_reversed");
			string text4 = Path.GetExtension(text2);
			string text5 = text3 + text4;
			int num3 = 0;
			while (File.Exists(text5))
			{
				num3 = checked(num3 + 1);
				text5 = text3 + Conversions.ToString(num3) + text4;
			}

			Console.WriteLine("读取成功，开始合并帧...");
			var animatedGifEncoder = new Gif.Components.AnimatedGifEncoder();
			animatedGifEncoder.Start(text5);
			animatedGifEncoder.SetRepeat(gifDecoder.GetLoopCount());
			checked
			{
				for (int j = gifDecoder.GetFrameCount() - 1; j >= 0; j--)
				{
					animatedGifEncoder.AddFrame(list[j]);
					animatedGifEncoder.SetDelay(gifDecoder.GetDelay(j));
					Console.WriteLine(Conversions.ToString(gifDecoder.GetFrameCount() - j) + "/" + Conversions.ToString(gifDecoder.GetFrameCount()));
				}
			}

			animatedGifEncoder.Finish();
			Console.WriteLine("合并完成，图片保存到 " + text5);
			Pause();
		}

		public static void Pause()
		{
			Console.Write("按任意键继续...");
			Console.ReadKey();
		}
	}
}
