// Stand-in for Android.Media's MediaPlayer and MediaRecorder: the player plays WAV files (its
// duration read from the file, its position from the clock since Start); the recorder writes a
// WAV of silence as long as the recording lasted.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Android.Media
{
	public class MediaPlayer : Java.Lang.Object
	{
		readonly Stopwatch clock = new Stopwatch();
		string path;

		public int Duration { get; private set; }

		public int CurrentPosition
		{
			get { return (int)Math.Min(clock.ElapsedMilliseconds, Duration); }
		}

		public bool IsPlaying
		{
			get { return clock.IsRunning && clock.ElapsedMilliseconds < Duration; }
		}

		public void SetDataSource(string path)
		{
			this.path = path;
		}

		/// <summary>
		/// Reads the WAV header: the byte rate of the fmt chunk and the size of the data chunk.
		/// </summary>
		public void Prepare()
		{
			using (var reader = new BinaryReader(File.OpenRead(path)))
			{
				if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "RIFF")
				{
					throw new IOException("Prepare failed: not a WAV file");
				}
				reader.ReadBytes(8);
				int byteRate = 0;
				while (reader.BaseStream.Position < reader.BaseStream.Length)
				{
					string chunk = Encoding.ASCII.GetString(reader.ReadBytes(4));
					int size = reader.ReadInt32();
					if (chunk == "fmt ")
					{
						reader.ReadBytes(8);
						byteRate = reader.ReadInt32();
						reader.ReadBytes(size - 12);
					}
					else if (chunk == "data")
					{
						Duration = (int)(size * 1000L / byteRate);
						return;
					}
					else
					{
						reader.ReadBytes(size);
					}
				}
				throw new IOException("Prepare failed: no sound data");
			}
		}

		public void Start()
		{
			clock.Start();
		}

		public void Stop()
		{
			clock.Reset();
		}

		public void Release()
		{
			clock.Reset();
		}
	}

	public enum AudioSource
	{
		Mic = 1
	}

	public enum OutputFormat
	{
		Mpeg4 = 2
	}

	public enum AudioEncoder
	{
		AmrNb = 1
	}

	public class MediaRecorder : Java.Lang.Object
	{
		const int SampleRate = 8000;
		readonly Stopwatch clock = new Stopwatch();
		string path;

		public void SetAudioSource(AudioSource source)
		{
		}

		public void SetOutputFormat(OutputFormat format)
		{
		}

		public void SetAudioEncoder(AudioEncoder encoder)
		{
		}

		public void SetOutputFile(string path)
		{
			this.path = path;
		}

		public void Prepare()
		{
		}

		public void Start()
		{
			clock.Restart();
		}

		/// <summary>
		/// Writes 8 kHz, 8-bit mono silence for the time since Start.
		/// </summary>
		public void Stop()
		{
			if (!clock.IsRunning)
			{
				throw new InvalidOperationException("stop called in an invalid state");
			}
			int samples = (int)(clock.ElapsedMilliseconds * SampleRate / 1000);
			clock.Reset();
			using (var writer = new BinaryWriter(File.Create(path)))
			{
				writer.Write(Encoding.ASCII.GetBytes("RIFF"));
				writer.Write(36 + samples);
				writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
				writer.Write(16);
				writer.Write((short)1);
				writer.Write((short)1);
				writer.Write(SampleRate);
				writer.Write(SampleRate);
				writer.Write((short)1);
				writer.Write((short)8);
				writer.Write(Encoding.ASCII.GetBytes("data"));
				writer.Write(samples);
				for (int i = 0; i < samples; i++)
				{
					writer.Write((byte)128);
				}
			}
		}

		public void Reset()
		{
			clock.Reset();
		}
	}
}
