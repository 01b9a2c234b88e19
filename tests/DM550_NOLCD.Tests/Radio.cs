using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace DM550_NOLCD.Tests
{
    /// <summary>
    /// stubs/radio.py on a memory image that the test builds, at a port path of its own.
    /// </summary>
    public sealed class Radio : IDisposable
    {
        public const int Block = 1024;
        public readonly string Port;
        public readonly string ImageFile;
        readonly Process process;

        public Radio(byte[] image)
        {
            string dir = Path.Combine(Path.GetTempPath(), "radio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Port = Path.Combine(dir, "port");
            ImageFile = Path.Combine(dir, "image.bin");
            File.WriteAllBytes(ImageFile, image);
            string script = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(script, "stubs", "radio.py"))) script = Path.GetDirectoryName(script);
            process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(script, "stubs", "radio.py") + "\" \""
                + Port + "\" \"" + ImageFile + "\"") { UseShellExecute = false });
            for (int i = 0; i < 500 && !File.Exists(Port); i++) Thread.Sleep(10);
        }

        public byte[] Image()
        {
            return File.ReadAllBytes(ImageFile);
        }

        /// <summary>
        /// An image whose settings are all 0 (each in range), with the password and no channels,
        /// VFOs, zones or presets (0xFF).
        /// </summary>
        public static byte[] Blank(string password)
        {
            byte[] image = new byte[(897 + 152) * Block];
            for (int i = 0; i < image.Length; i++) image[i] = 0xFF;
            Array.Clear(image, 8 * Block + 16, Block - 16);
            Array.Clear(image, 10 * Block, 2 * Block);
            Array.Clear(image, 856 * Block, 9);
            Encoding.ASCII.GetBytes(password).CopyTo(image, 8 * Block);
            return image;
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
        }
    }
}
