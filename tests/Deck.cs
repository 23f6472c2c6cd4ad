/*
 * Builds minimal .pptx archives from raw PresentationML strings for the stub reader, and checks
 * exported images by sampling pixels where a shape's text would be drawn.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;

namespace FenneVo.Tests
{
    // Writes small decks whose shape n stands at n million EMU from the top, and reads exported steps.
    static class Deck
    {
        /// <summary>
        /// The id serves as the shape's vertical offset, name and text key. Text is inserted
        /// without XML escaping, so it must not contain characters such as &lt; or &amp;.
        /// </summary>
        public static string Shape(int id, string text)
        {
            return $"<p:sp><p:nvSpPr><p:cNvPr id=\"{id}\" name=\"{text}\"/></p:nvSpPr><p:spPr><a:xfrm><a:off x=\"0\" y=\"{id * 1000000}\"/></a:xfrm></p:spPr>"
                + $"<p:txBody><a:p><a:r><a:t>{text}</a:t></a:r></a:p></p:txBody></p:sp>";
        }

        public static string Effect(int id, string presetClass, string nodeType)
        {
            // No pRg element is written, so the stub reads the effect as targeting the whole
            // shape, paragraph 0.
            return $"<p:par><p:cTn presetClass=\"{presetClass}\" nodeType=\"{nodeType}\"><p:childTnLst><p:set><p:cBhvr><p:tgtEl><p:spTgt spid=\"{id}\"/></p:tgtEl></p:cBhvr></p:set></p:childTnLst></p:cTn></p:par>";
        }

        public static string Slide(string shapes, string effects)
        {
            return "<p:sld xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\">"
                + "<p:cSld><p:spTree>" + shapes + "</p:spTree></p:cSld><p:timing><p:tnLst><p:par><p:cTn nodeType=\"tmRoot\"><p:childTnLst><p:seq><p:cTn nodeType=\"mainSeq\"><p:childTnLst>"
                + effects + "</p:childTnLst></p:cTn></p:seq></p:childTnLst></p:cTn></p:par></p:tnLst></p:timing></p:sld>";
        }

        /// <summary>
        /// No ppt/presentation.xml is written, so the stub keeps its default 12192000 by 6858000
        /// EMU slide size, which Shows assumes.
        /// </summary>
        public static string Write(params string[] slides)
        {
            string path = Path.Combine(Path.GetTempPath(), "Deck" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".pptx");
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
                for (int i = 0; i < slides.Length; i++)
                    using (var writer = new StreamWriter(zip.CreateEntry($"ppt/slides/slide{i + 1}.xml").Open()))
                        writer.Write(slides[i]);
            return path;
        }

        // Slide 1: a title, A on click, B with A, C on click; slide 2: its own text.
        public static string TwoSlides()
        {
            return Write(
                Slide(Shape(1, "Title") + Shape(2, "A") + Shape(3, "B") + Shape(4, "C"),
                    Effect(2, "entr", "clickEffect") + Effect(3, "entr", "withEffect") + Effect(4, "entr", "clickEffect")),
                Slide(Shape(5, "Second"), ""));
        }

        // True when the 1920x1080 step image has dark pixels on the line of shape id.
        public static bool Shows(string jpg, int id)
        {
            using (var image = new Bitmap(jpg))
            {
                // Shape 2 sits at 2,000,000 EMU; scaled to 1080 pixels of a 6,858,000 EMU height,
                // that gives row 314. The long keeps 2,000,000 × 1080 from overflowing int.
                int top = (int)(id * 1000000L * 1080 / 6858000);
                // Scans a band 50 rows tall and 400 pixels wide from the left edge. A red channel
                // under 100 counts as text, because the stub's default font colour is black on a
                // white background.
                for (int y = top; y < top + 50; y++)
                    for (int x = 0; x < 400; x++)
                        if (image.GetPixel(x, y).R < 100)
                            return true;
            }
            return false;
        }
    }
}
