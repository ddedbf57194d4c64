// Stand-in for NGif, which no registry serves: Module1's calls, done by SixLabors.ImageSharp 2.1.13.
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.PixelFormats;

namespace Gif.Components
{
	public class GifDecoder
	{
		private Image<Rgba32> gif;

		public void Read(string path)
		{
			gif = Image.Load<Rgba32>(path);
		}

		public int GetFrameCount()
		{
			return gif.Frames.Count;
		}

		public System.Drawing.Image GetFrame(int n)
		{
			var stream = new MemoryStream();
			gif.Frames.CloneFrame(n).SaveAsPng(stream);
			stream.Position = 0;
			return System.Drawing.Image.FromStream(stream);
		}

		public int GetDelay(int n)
		{
			return gif.Frames[n].Metadata.GetGifMetadata().FrameDelay * 10;
		}

		public int GetLoopCount()
		{
			return gif.Metadata.GetGifMetadata().RepeatCount;
		}
	}

	public class AnimatedGifEncoder
	{
		private string path;
		private int repeat;
		private Image<Rgba32> gif;

		public void Start(string file)
		{
			path = file;
		}

		public void SetRepeat(int iter)
		{
			repeat = iter;
		}

		public void AddFrame(System.Drawing.Image im)
		{
			var stream = new MemoryStream();
			im.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
			var frame = Image.Load<Rgba32>(stream.ToArray());
			if (gif == null)
			{
				gif = frame;
			}
			else
			{
				gif.Frames.AddFrame(frame.Frames.RootFrame);
			}
		}

		/// <summary>
		/// Applies to the frame added last and throws if no frame was added yet, unlike NGif, which
		/// keeps the delay for frames added afterwards.
		/// </summary>
		public void SetDelay(int ms)
		{
			gif.Frames[^1].Metadata.GetGifMetadata().FrameDelay = ms / 10;
		}

		public void Finish()
		{
			gif.Metadata.GetGifMetadata().RepeatCount = (ushort)repeat;
			gif.SaveAsGif(path, new GifEncoder { ColorTableMode = GifColorTableMode.Local });
		}
	}
}
