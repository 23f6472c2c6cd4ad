/*
 * Runs the export on decks read by the stub and checks, by sampling pixels, which shapes each
 * exported step image shows.
 */
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.PowerPoint;
using SplitAnimationNamespace;
using WindowsFormsApplicationPPTNotes;
using Xunit;

namespace FenneVo.Tests
{
    public class PreparationTests
    {
        static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        [Fact]
        public void ParsePPTXDocumentExportsEveryClickStepOfEverySlideFromACopy()
        {
            string deck = Deck.TwoSlides(), folder = NewFolder();
            byte[] before = File.ReadAllBytes(deck);
            Presentation open = new Application().Presentations.Open(deck);

            DocumentsParserClass.parsePPTXDocument(open, deck, folder);

            // The four expected images are 2.jpg through 5.jpg, and the next line requires that no
            // other file is written.
            string[] steps = Enumerable.Range(2, 4).Select(n => Path.Combine(folder, n + ".jpg")).ToArray();
            Assert.Equal(4, Directory.GetFiles(folder).Length);
            // 2.jpg shows only the title; 3.jpg adds A and B, since B runs with A's click; 4.jpg
            // adds C; 5.jpg is slide 2 with only shape 5.
            Assert.Equal(new[] { true, false, false, false, false }, Enumerable.Range(1, 5).Select(id => Deck.Shows(steps[0], id)));
            Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(1, 5).Select(id => Deck.Shows(steps[1], id)));
            Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(1, 5).Select(id => Deck.Shows(steps[2], id)));
            Assert.Equal(new[] { false, false, false, false, true }, Enumerable.Range(1, 5).Select(id => Deck.Shows(steps[3], id)));
            // Unchanged bytes show that the work happened on the temporary copy.
            Assert.Equal(before, File.ReadAllBytes(deck));
            // Holds once no folder directly under the temp path contains a file with the deck's
            // name, which means the copy has been removed.
            Assert.True(RunningHost.Until(() => !Directory.GetDirectories(Path.GetTempPath()).Any(d => File.Exists(Path.Combine(d, Path.GetFileName(deck))))));
        }

        [Fact]
        public void AnExitStartsVisibleAndAnAfterPreviousEffectJoinsTheClickBeforeIt()
        {
            // X leaves on the first click, and Y enters after the previous effect, so it belongs
            // to that same click.
            string deck = Deck.Write(Deck.Slide(Deck.Shape(1, "X") + Deck.Shape(2, "Y"),
                Deck.Effect(1, "exit", "clickEffect") + Deck.Effect(2, "entr", "afterEffect")));
            string folder = NewFolder();

            SplitAnimationClass.AddElements(new Application().Presentations.Open(deck), folder, false);

            // The first image still has X and not yet Y; the second has X gone and Y shown.
            Assert.True(Deck.Shows(Path.Combine(folder, "1.jpg"), 1));
            Assert.False(Deck.Shows(Path.Combine(folder, "1.jpg"), 2));
            Assert.False(Deck.Shows(Path.Combine(folder, "2.jpg"), 1));
            Assert.True(Deck.Shows(Path.Combine(folder, "2.jpg"), 2));
        }
    }
}
