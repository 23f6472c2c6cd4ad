// Stand-in for PowerPoint's object model (Microsoft.Office.Interop.PowerPoint): a .pptx is read
// into slides, their shapes' text and their main animation sequence; slides copy through the
// application's clipboard and export as JPEG images with the text of their shapes. Only the
// members the add-in calls.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Builds an in-memory model from a .pptx's slide XML, so that the add-in's slide copying,
    /// effect editing and image export run against it.
    /// </summary>
    public enum PpBulletType { ppBulletNone = 0 }
    public enum MsoAnimTriggerType { msoAnimTriggerOnPageClick = 1, msoAnimTriggerWithPrevious = 2, msoAnimTriggerAfterPrevious = 3 }

    public class Application
    {
        public Application() { Presentations = new Presentations(this); }
        public Presentation ActivePresentation { get; set; }
        public Presentations Presentations { get; }
        internal Slide Clipboard;
    }

    public class Presentations : List<Presentation>
    {
        static readonly XNamespace P = "http://schemas.openxmlformats.org/presentationml/2006/main";
        static readonly XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main";
        readonly Application application;

        internal Presentations(Application application) { this.application = application; }

        /// <summary>
        /// ReadOnly, Untitled and WithWindow are ignored in this stub, whereas PowerPoint opens the
        /// file read-only, untitled or windowless as they ask.
        /// </summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            var presentation = new Presentation(application, FileName);
            using (var zip = new ZipArchive(File.OpenRead(FileName)))
            {
                XElement size = zip.GetEntry("ppt/presentation.xml") == null ? null
                    : XDocument.Load(zip.GetEntry("ppt/presentation.xml").Open()).Descendants(P + "sldSz").FirstOrDefault();
                if (size != null)
                {
                    presentation.Width = (long)size.Attribute("cx");
                    presentation.Height = (long)size.Attribute("cy");
                }
                foreach (ZipArchiveEntry entry in zip.Entries
                    .Where(e => Regex.IsMatch(e.FullName, @"^ppt/slides/slide\d+\.xml$"))
                    .OrderBy(e => int.Parse(Regex.Match(e.FullName, @"\d+").Value)))
                    presentation.Slides.Add(ReadSlide(XDocument.Load(entry.Open()), presentation));
            }
            Add(presentation);
            return presentation;
        }

        static Slide ReadSlide(XDocument xml, Presentation presentation)
        {
            var slide = new Slide(presentation);
            foreach (XElement sp in xml.Descendants(P + "sp"))
            {
                XElement offset = sp.Descendants(A + "off").FirstOrDefault();
                var shape = new Shape(slide.Shapes, (int)sp.Descendants(P + "cNvPr").First().Attribute("id"),
                    offset == null ? 0 : (long)offset.Attribute("x"), offset == null ? 0 : (long)offset.Attribute("y"));
                foreach (XElement paragraph in sp.Descendants(A + "p"))
                    shape.TextFrame.TextRange.paragraphs.Add(new TextRange { Text = string.Concat(paragraph.Descendants(A + "t").Select(t => t.Value)) });
                slide.Shapes.Add(shape);
            }
            XElement mainSeq = xml.Descendants(P + "cTn").FirstOrDefault(c => (string)c.Attribute("nodeType") == "mainSeq");
            if (mainSeq == null)
                return slide;
            foreach (XElement node in mainSeq.Descendants(P + "cTn").Where(c => c.Attribute("presetClass") != null))
            {
                XElement target = node.Descendants(P + "spTgt").First();
                XElement range = target.Descendants(P + "pRg").FirstOrDefault();
                string nodeType = (string)node.Attribute("nodeType");
                slide.TimeLine.MainSequence.Add(new Effect(slide.TimeLine.MainSequence,
                    slide.Shapes.Find(s => s.Id == (int)target.Attribute("spid")),
                    (string)node.Attribute("presetClass") == "exit" ? MsoTriState.msoTrue : MsoTriState.msoFalse,
                    nodeType == "clickEffect" ? MsoAnimTriggerType.msoAnimTriggerOnPageClick
                        : nodeType == "withEffect" ? MsoAnimTriggerType.msoAnimTriggerWithPrevious : MsoAnimTriggerType.msoAnimTriggerAfterPrevious,
                    range == null ? 0 : (int)range.Attribute("st") + 1));
            }
            return slide;
        }
    }

    public class Presentation
    {
        internal long Width = 12192000, Height = 6858000;
        internal int LastSlideID;

        internal Presentation(Application application, string fullName)
        {
            Application = application;
            FullName = fullName;
            Slides = new Slides(this);
        }

        public Application Application { get; }
        public string FullName { get; }
        public Slides Slides { get; }

        public void Close() { Application.Presentations.Remove(this); }
    }

    public class Slides : List<Slide>
    {
        readonly Presentation presentation;
        internal Slides(Presentation presentation) { this.presentation = presentation; }
        public new Slide this[int index] { get { return base[index - 1]; } }
        /// <summary>
        /// Paste returns nothing here, while PowerPoint's returns the pasted SlideRange.
        /// </summary>
        public void Paste(int Index) { Insert(Index - 1, presentation.Application.Clipboard.Clone(presentation)); }
    }

    public class Slide
    {
        readonly Presentation presentation;

        internal Slide(Presentation presentation)
        {
            this.presentation = presentation;
            SlideID = ++presentation.LastSlideID;
            Name = "Slide" + SlideID;
            Shapes = new Shapes();
        }

        public string Name { get; set; }
        public int SlideID { get; }
        public int SlideNumber { get { return presentation.Slides.IndexOf(this) + 1; } }
        public SlideShowTransition SlideShowTransition { get; } = new SlideShowTransition();
        public Shapes Shapes { get; }
        public TimeLine TimeLine { get; } = new TimeLine();
        public Background Background { get; } = new Background();

        /// <summary>
        /// The copy goes to a field on Application, not the system clipboard PowerPoint uses. Only
        /// the name, hidden flag, background colour, shapes' text and main-sequence effects are
        /// carried over.
        /// </summary>
        public void Copy() { presentation.Application.Clipboard = Clone(presentation); }

        public void MoveTo(int toPos)
        {
            presentation.Slides.Remove(this);
            presentation.Slides.Insert(toPos - 1, this);
        }

        internal Slide Clone(Presentation target)
        {
            var copy = new Slide(target) { Name = Name };
            copy.SlideShowTransition.Hidden = SlideShowTransition.Hidden;
            copy.Background.Fill.BackColor.RGB = Background.Fill.BackColor.RGB;
            foreach (Shape shape in Shapes)
                copy.Shapes.Add(shape.Clone(copy.Shapes));
            foreach (Effect effect in TimeLine.MainSequence)
                copy.TimeLine.MainSequence.Add(new Effect(copy.TimeLine.MainSequence, copy.Shapes[Shapes.IndexOf(effect.Shape) + 1],
                    effect.Exit, effect.Timing.TriggerType, effect.Paragraph));
            return copy;
        }

        /// <summary>
        /// FilterName is ignored and the output is always JPEG, unlike PowerPoint, which picks the
        /// format from it. Only the background colour and each shape's paragraph text are drawn.
        /// </summary>
        public void Export(string FileName, string FilterName, int ScaleWidth, int ScaleHeight)
        {
            using (var bitmap = new Bitmap(ScaleWidth, ScaleHeight))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (var font = new System.Drawing.Font(FontFamily.GenericSansSerif, ScaleHeight / 20f, GraphicsUnit.Pixel))
            using (var file = new FileStream(FileName, FileMode.Create))
            {
                graphics.Clear(Background.Fill.BackColor.ToColor());
                foreach (Shape shape in Shapes)
                {
                    float x = shape.Left * ScaleWidth / presentation.Width, y = shape.Top * ScaleHeight / presentation.Height;
                    foreach (TextRange paragraph in shape.TextFrame.TextRange.paragraphs)
                    {
                        using (var brush = new SolidBrush(paragraph.Font.Color.ToColor()))
                            graphics.DrawString(paragraph.Text, font, brush, x, y);
                        y += font.Height;
                    }
                }
                bitmap.Save(file, ImageFormat.Jpeg);
            }
        }
    }

    public class SlideShowTransition { public MsoTriState Hidden { get; set; } }
    public class Background { public FillFormat Fill { get; } = new FillFormat(); }
    public class FillFormat { public ColorFormat BackColor { get; } = new ColorFormat { RGB = 0xFFFFFF }; }

    // RGB holds red in the lowest byte, as PowerPoint's does.
    public class ColorFormat
    {
        public int RGB { get; set; }
        internal Color ToColor() { return Color.FromArgb(RGB & 255, (RGB >> 8) & 255, (RGB >> 16) & 255); }
    }

    public class Shapes : List<Shape>
    {
        public new Shape this[int index] { get { return base[index - 1]; } }
    }

    public class Shape
    {
        readonly Shapes shapes;

        internal Shape(Shapes shapes, int id, long left, long top)
        {
            this.shapes = shapes;
            Id = id;
            Left = left;
            Top = top;
        }

        internal readonly int Id;
        internal readonly long Left, Top;
        public TextFrame TextFrame { get; } = new TextFrame();

        /// <summary>
        /// Removes only the shape, so its effects stay in MainSequence, whereas PowerPoint deletes
        /// a shape's animations along with it.
        /// </summary>
        public void Delete() { shapes.Remove(this); }

        internal Shape Clone(Shapes target)
        {
            var copy = new Shape(target, Id, Left, Top);
            foreach (TextRange paragraph in TextFrame.TextRange.paragraphs)
            {
                var range = new TextRange { Text = paragraph.Text };
                range.Font.Color.RGB = paragraph.Font.Color.RGB;
                range.ParagraphFormat.Bullet.Type = paragraph.ParagraphFormat.Bullet.Type;
                copy.TextFrame.TextRange.paragraphs.Add(range);
            }
            return copy;
        }
    }

    public class TextFrame { public TextRange TextRange { get; } = new TextRange(); }

    public class TextRange
    {
        internal string Text;
        internal readonly List<TextRange> paragraphs = new List<TextRange>();
        public ParagraphFormat ParagraphFormat { get; } = new ParagraphFormat();
        public Font Font { get; } = new Font();
        public TextRange Paragraphs(int Start) { return paragraphs[Start - 1]; }
    }

    public class ParagraphFormat { public BulletFormat Bullet { get; } = new BulletFormat(); }
    public class BulletFormat { public PpBulletType Type { get; set; } }
    public class Font { public ColorFormat Color { get; } = new ColorFormat(); }
    public class TimeLine { public Sequence MainSequence { get; } = new Sequence(); }
    public class Timing { public MsoAnimTriggerType TriggerType { get; set; } }

    public class Sequence : List<Effect>
    {
        public new Effect this[int index] { get { return base[index - 1]; } }
    }

    public class Effect
    {
        readonly Sequence sequence;

        internal Effect(Sequence sequence, Shape shape, MsoTriState exit, MsoAnimTriggerType trigger, int paragraph)
        {
            this.sequence = sequence;
            Shape = shape;
            Exit = exit;
            Timing.TriggerType = trigger;
            Paragraph = paragraph;
        }

        public Shape Shape { get; }
        public MsoTriState Exit { get; }
        public Timing Timing { get; } = new Timing();
        public int Paragraph { get; }

        public void Delete() { sequence.Remove(this); }
    }
}
