/*
 * Runs the built GifReverseConsole as a child process on a generated three-frame GIF. It checks
 * the progress output and the reversed file's colours, delays and loop count. It also checks that
 * a second run picks a numbered output name, and that the usage text appears with no argument.
 */
using System;
using System.Diagnostics;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;

public class GifReverseTests
{
	// Pause() throws on redirected input, after the work: only the output is read.
	private static string Run(string arguments)
	{
		var info = new ProcessStartInfo("dotnet", AppContext.BaseDirectory + "GifReverseConsole.dll " + arguments)
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true
		};
		return Process.Start(info).StandardOutput.ReadToEnd();
	}

	[Fact]
	public void WritesFramesReversedBesideInput()
	{
		// A fresh working directory lets the second run's relative path reach the same file.
		Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
		var input = Path.GetFullPath("anim.gif");
		Rgba32[] colors = { new(255, 0, 0), new(0, 255, 0), new(0, 0, 255) };
		var gif = new Image<Rgba32>(4, 4);
		for (int i = 0; i < 3; i++)
		{
			gif.Frames.CreateFrame(colors[i]).Metadata.GetGifMetadata().FrameDelay = 10 * (i + 1);
		}
		// Drops the blank root frame from the constructor, leaving red, green and blue with delays
		// 10, 20 and 30.
		gif.Frames.RemoveFrame(0);
		gif.Metadata.GetGifMetadata().RepeatCount = 3;
		gif.SaveAsGif(input, new GifEncoder { ColorTableMode = GifColorTableMode.Local });

		Assert.Contains("1/3\n2/3\n3/3\n", Run(input));
		var output = Image.Load<Rgba32>(input.Replace(".gif", "_reversed.gif"));
		Assert.Equal(3, output.Metadata.GetGifMetadata().RepeatCount);
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(colors[2 - i], output.Frames[i][0, 0]);
			Assert.Equal(10 * (3 - i), output.Frames[i].Metadata.GetGifMetadata().FrameDelay);
		}
		// The first output already exists, so this run is expected to write _reversed1.gif
		// instead.
		Run("anim.gif");
		Assert.True(File.Exists(input.Replace(".gif", "_reversed1.gif")));
	}

	[Fact]
	public void PrintsUsageWithoutArgument()
	{
		Assert.StartsWith("Usage: gr \"ImagePath\"", Run(""));
	}
}
