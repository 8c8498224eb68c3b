/*
 * Converts every SVG file directly inside one fixed folder into a PNG beside it, then deletes the
 * SVG. Main lists the files and, for each one, calls convertSVGToPng, reports success, and only
 * then calls deleteFile, so a source is removed only after its PNG has been saved. The first
 * exception ends the whole run and leaves that SVG and any later ones in place. Its message is
 * printed in red, and the process still exits with code 0.
 */
using System;
using System.IO;
using System.Drawing.Imaging;
using System.Threading;

namespace ConsoleApp1 {
    class Program {
        static void Main() {
            Console.Title = "SVG Overwatcher";

            try {
                Console.Clear();
                Console.Write("Procurando ficheiros SVG...\n");
                string directory = @"C:\xampp\htdocs\alim\public\assets\profiles\QRS";
                string extension = "svg";

                // Procurar ficheiros SVG
                string[] files = getFilesInDirectory(directory, extension);
                if (files == null || files.Length == 0) Console.WriteLine("Sem ficheiros");
                else {
                    foreach (string file in files) {
                        string destination = file;
                        // The output keeps the SVG's folder and base name, so a.svg becomes a.png.
                        destination = Path.ChangeExtension(destination, "png");

                        Console.Write("\nA converter '" + file + "' ... ");

                        convertSVGToPng(file, destination);

                        outputSucess("OK");

                        Thread.Sleep(500);

                        deleteFile(file);
                    }
                }
            }
            catch (Exception e) {
                outputError(e.Message + "\n");
            }

            Environment.Exit(0);
        }

        static string[] getFilesInDirectory(
            string directory,
            string extension
        ) {
            string searchPattern = "*." + extension;
            string[] files = Directory.GetFiles(
                directory,
                searchPattern,
                SearchOption.TopDirectoryOnly
            );
            return files;
        }
        static void convertSVGToPng(string source, string output) {
            Svg.SvgDocument svgDocument = Svg.SvgDocument.Open(source);
            // The first Draw renders at the document's own size only to learn its width and
            // height. The second Draw renders the image that is exported.
            using (System.Drawing.Bitmap bitmap = svgDocument.Draw()) {
                int width = bitmap.Width;
                int height = bitmap.Height;

                // Set image to 1000px in width if it's not already
                if (width != 1000) {
                    width = 1000;
                    // Height is scaled by the same factor using integer arithmetic, which
                    // truncates: a 500 by 333 render becomes 1000 by 1000*333/500 = 666.
                    height = 1000 * height / bitmap.Width;
                }

                // Export to disk
                using (System.Drawing.Bitmap imgOut = svgDocument.Draw(
                    width,
                    height
                )) {
                    imgOut.Save(output, ImageFormat.Png);
                }
            }
        }
        static void outputSucess(string message) {
            Console.BackgroundColor = ConsoleColor.DarkGreen;
            Console.Write(message);
            Console.BackgroundColor = ConsoleColor.Black;
        }
        static void outputError(string message) {
            Console.BackgroundColor = ConsoleColor.DarkRed;
            Console.Write(message);
            Console.BackgroundColor = ConsoleColor.Black;
        }
        static void deleteFile(string path) {
            File.Delete(path);
        }
    }
}
