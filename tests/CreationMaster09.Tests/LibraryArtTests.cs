/*
 * Exercises the image side of FifaLibrary09 on a game copy opened through FifaEnvironment. It
 * covers FSH and TGA round trips, setting and deleting a player's face texture, generic textures
 * that follow the appearance codes, and building a 3D head file. Images are compared through
 * Pixels, so a test passes only when every ARGB value matches in row-major order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using FifaLibrary09;
using Xunit;

namespace CreationMaster09.Tests
{
    public class LibraryArtTests
    {
        /// <summary>
        /// Flattens a bitmap row by row into ARGB integers so whole images compare with one
        /// Assert.Equal. Index i reads x = i % Width and y = i / Width, so in a 3-wide image i = 4
        /// is pixel (1, 1).
        /// </summary>
        static int[] Pixels(Bitmap b)
        {
            return Enumerable.Range(0, b.Width * b.Height).Select(i => b.GetPixel(i % b.Width, i / b.Width).ToArgb()).ToArray();
        }

        // A player of the stand-in game without art of his own.
        static Player GenericPlayer()
        {
            // Each call reopens the environment on a fresh copy, so edits from an earlier test do
            // not carry over. The chosen player has no own head model, no hair colour texture in
            // the zdata folder and no photo .fsh in the gui folder, so every image asked of him is
            // generic; First throws if no player fits.
            FifaEnvironment.Open(TestGame.CopyGame());
            return FifaEnvironment.Players.Cast<Player>().First(p => !p.HasSpecificHeadModel
                && !File.Exists(Path.Combine(FifaEnvironment.ZdataFolder, p.HairColorTextureFileName()))
                && !File.Exists(Path.Combine(FifaEnvironment.GuiFolder, p.GetPhotoBaseFileName() + ".fsh")));
        }

        [Fact]
        public void FshWriteThenReadKeepsEveryPixel()
        {
            // Two pixels differ from the transparent rest, one of them half transparent, so a lost
            // alpha channel or a swapped row would show.
            Bitmap bitmap = new Bitmap(3, 2, PixelFormat.Format32bppArgb);
            bitmap.SetPixel(0, 0, Color.FromArgb(128, 10, 20, 30));
            bitmap.SetPixel(2, 1, Color.Red);
            string path = Path.GetTempFileName();
            new Fsh(bitmap).Save(path);
            byte[] bytes = File.ReadAllBytes(path);
            // The saved file starts with the ASCII tag SHPI, followed at offset 4 by a 32-bit
            // integer equal to the whole file length.
            Assert.Equal("SHPI", Encoding.ASCII.GetString(bytes, 0, 4));
            Assert.Equal(bytes.Length, BitConverter.ToInt32(bytes, 4));
            Assert.Equal(Pixels(bitmap), Pixels(new Fsh(path).Bitmap));
        }

        [Fact]
        public void TgaReadsBottomUpRowsOfA24BitImage()
        {
            // 2x2, 24 bits, no origin bit: the bottom row (blue, green) comes first, as B, G, R.
            byte[] header = new byte[18];
            // In the TGA header, byte 2 = 2 marks an uncompressed true-colour image, bytes 12 and
            // 14 are the low bytes of width and height, and byte 16 is the bits per pixel; byte 17
            // stays 0, so rows are stored bottom up.
            header[2] = 2;
            header[12] = header[14] = 2;
            header[16] = 24;
            string path = Path.GetTempFileName();
            // The triples read blue (255,0,0), green, red and white; the first two form the bottom
            // row, so the top-down result is Red, White, Blue, Lime.
            File.WriteAllBytes(path, header.Concat(new byte[] { 255, 0, 0, 0, 255, 0, 0, 0, 255, 255, 255, 255 }).ToArray());
            Assert.Equal(new[] { Color.Red, Color.White, Color.Blue, Color.Lime }.Select(c => c.ToArgb()), Pixels(new Tga(path).Bitmap));
        }

        [Fact]
        public void TextureIsSetReadBackAndDeletedAndMissingArtIsTransparent()
        {
            Player player = GenericPlayer();
            Bitmap red = new Bitmap(8, 8, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(red))
            {
                g.Clear(Color.Red);
            }
            // Setting returns true and the texture reads back unchanged; after deletion the
            // texture differs from the red one, and a second delete returns false.
            Assert.True(player.SetFaceTexture(red));
            Assert.Equal(Pixels(red), Pixels(player.GetFaceTexture()));
            Assert.True(player.DeleteFaceTexture());
            Assert.NotEqual(Pixels(red), Pixels(player.GetFaceTexture()));
            Assert.False(player.DeleteFaceTexture());

            Team team = (Team)FifaEnvironment.Teams[0];
            team.DeleteGuiLogo();
            // With its GUI logo deleted, the first team's logo still comes back as an image, fully
            // transparent at (1, 1).
            Assert.Equal(0, team.GetGuiLogo().GetPixel(1, 1).A);
        }

        [Fact]
        public void GenericTexturesFollowTheCodesOnceCleaned()
        {
            Player player = GenericPlayer();
            int[] hair = Pixels(player.GetHairColorTexture());
            int[] photo = Pixels(player.GetPhoto());
            // The modulo keeps the code within 0..7 and always different from the old one, so 7
            // wraps to 0.
            player.m_haircolorcode = (player.m_haircolorcode + 1) % 8;
            // The cached texture stays until it is cleaned; the portrait is drawn anew.
            Assert.Equal(hair, Pixels(player.GetHairColorTexture()));
            Assert.NotEqual(photo, Pixels(player.GetPhoto()));
            Assert.False(player.m_HasSpecificPhoto);
            // Only after CleanHairTexture does the next read reflect the new code.
            player.CleanHairTexture();
            Assert.NotEqual(hair, Pixels(player.GetHairColorTexture()));
        }

        [Fact]
        public void Head3DUsesTheOwnModelElseTheGenericOneElseNone()
        {
            Player player = GenericPlayer();
            // A unique temp folder keeps Player.x and face.png from clashing between runs.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            string xFile = Path.Combine(folder, "Player.x");
            string model = Path.Combine(folder, "own.x");
            // A minimal text DirectX .x file holding an empty mesh named Own; CheckModel accepts
            // it and rejects an empty temp file.
            File.WriteAllText(model, "xof 0302txt 0032\nMesh Own {\n 0;;\n 0;;\n}\n");

            // Without an own model the output names the generic head type and writes face.png
            // beside Player.x.
            Assert.True(player.CreateHead3D(xFile));
            Assert.Contains("// head type " + player.m_headtypecode, File.ReadAllText(xFile));
            Assert.True(File.Exists(Path.Combine(folder, "face.png")));
            Assert.True(FifaEnvironment.CheckModel(model));
            Assert.False(FifaEnvironment.CheckModel(Path.GetTempFileName()));
            player.SetHeadModel(model);
            Assert.True(player.CreateHead3D(xFile));
            Assert.Contains("Mesh Own", File.ReadAllText(xFile));

            Assert.True(player.DeleteHeadModel());
            Assert.Null(player.SpecificHeadModelFileName());
            // With no file left at the path GetHeadModel returns, CreateHead3D has no model to use
            // and returns false.
            File.Delete(player.GetHeadModel());
            Assert.False(player.CreateHead3D(xFile));
        }
    }
}
