/*
 * Reverses an animated GIF named on the command line. It decodes every frame into memory, picks an
 * output name that does not overwrite an existing file, and re-encodes the frames from last to
 * first with each frame's delay and the source loop count. Progress goes to the console, and the
 * program waits for a key before exiting.
 */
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
			// The whole command line is one path, so a path with spaces works, and only the outer
			// quotes are trimmed.
			string imagePath = Interaction.Command().Trim('"');
			if (imagePath.Length == 0)
			{
				Console.WriteLine("Usage: gr \"ImagePath\"");
				Pause();
				return;
			}

			Console.WriteLine("正在读取 " + imagePath + " ...");
			var gifDecoder = new Gif.Components.GifDecoder();
			gifDecoder.Read(imagePath);
			var frames = new List<Image>();
			// All frames are buffered first because encoding walks them in reverse.
			checked
			{
				int lastIndex = gifDecoder.GetFrameCount() - 1;
				for (int i = 0; i <= lastIndex; i++)
				{
					frames.Add(gifDecoder.GetFrame(i));
				}
			}

			string outputBase = Path.Combine(Path.GetDirectoryName(imagePath), Path.GetFileNameWithoutExtension(imagePath) + "_reversed");
			string extension = Path.GetExtension(imagePath);
			string outputPath = outputBase + extension;
			int number = 0;
			// If "a_reversed.gif" exists, the loop tries "a_reversed1.gif", then
			// "a_reversed2.gif", until a name is free.
			while (File.Exists(outputPath))
			{
				number = checked(number + 1);
				outputPath = outputBase + Conversions.ToString(number) + extension;
			}

			Console.WriteLine("读取成功，开始合并帧...");
			var animatedGifEncoder = new Gif.Components.AnimatedGifEncoder();
			animatedGifEncoder.Start(outputPath);
			animatedGifEncoder.SetRepeat(gifDecoder.GetLoopCount());
			checked
			{
				for (int j = gifDecoder.GetFrameCount() - 1; j >= 0; j--)
				{
					animatedGifEncoder.AddFrame(frames[j]);
					animatedGifEncoder.SetDelay(gifDecoder.GetDelay(j));
					// Progress counts up while j counts down; with 10 frames, j = 9 prints "1/10".
					Console.WriteLine(Conversions.ToString(gifDecoder.GetFrameCount() - j) + "/" + Conversions.ToString(gifDecoder.GetFrameCount()));
				}
			}

			animatedGifEncoder.Finish();
			Console.WriteLine("合并完成，图片保存到 " + outputPath);
			Pause();
		}

		/// <summary>
		/// Blocks until a key is pressed so the final message stays readable.
		/// </summary>
		public static void Pause()
		{
			Console.Write("按任意键继续...");
			Console.ReadKey();
		}
	}
}
