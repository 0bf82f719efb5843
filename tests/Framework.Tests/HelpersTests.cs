/*
 * Checks the framework helpers against fixed inputs. It covers XML lookups through a small
 * BaseXmlObject subclass, the two ARGB string converters in both directions, and the in-place
 * grayscale extension on a WriteableBitmap.
 */
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using ELREBEX.Framework.Helpers;
using ELREBEX.Framework.ValueConverters;
using Xunit;

namespace ELREBEX.Framework.Tests
{
    public class HelpersTests
    {
        /// <summary>
        /// Exposes the protected lookup methods of BaseXmlObject so the test can call them
        /// directly.
        /// </summary>
        private class Item : BaseXmlObject
        {
            public Item(XElement xml) : base(xml)
            {
            }

            public string Node(string name)
            {
                return GetNodeValue(name);
            }

            public string Attribute(string name)
            {
                return GetAttributeValue(name);
            }
        }

        [Fact]
        public void BaseXmlObjectReadsNodesBelowAndItsOwnAttributes()
        {
            var item = new Item(XElement.Parse("<item id=\"7\" xmlns:m=\"urn:m\"><a><m:title>Deep</m:title></a><b name=\"inner\"/></item>"));

            // title sits two levels down and in another namespace, so node lookup searches
            // descendants by local name.
            Assert.Equal("Deep", item.Node("title"));
            Assert.Equal("7", item.Attribute("id"));
            // name exists only on child b, so attribute lookup stays on the element itself; a null
            // element makes both lookups return null.
            Assert.Null(item.Attribute("name"));
            Assert.Null(item.Node("missing"));
            Assert.Null(new Item(null).Node("title"));
            Assert.Null(new Item(null).Attribute("id"));
        }

        [Fact]
        public void BrushConverterReadsBothFormsAndWritesArgb()
        {
            var converter = new ArgbString2BrushConverter();

            var brush = (SolidColorBrush)converter.Convert("#80FF0102", null, null, null);
            Assert.Equal(Color.FromArgb(0x80, 0xFF, 0x01, 0x02), brush.Color);
            // Six hex digits without '#' get alpha FF, null gives black, and ConvertBack writes
            // '#' plus eight digits.
            Assert.Equal(Color.FromArgb(0xFF, 0x00, 0xFF, 0x00), ((SolidColorBrush)converter.Convert("00FF00", null, null, null)).Color);
            Assert.Equal(Colors.Black, ((SolidColorBrush)converter.Convert(null, null, null, null)).Color);
            Assert.Equal("#80FF0102", converter.ConvertBack(brush, null, null, null));
        }

        [Fact]
        public void ColorConverterReadsBothFormsAndWritesArgb()
        {
            var converter = new ArgbString2ColorConverter();

            // The colour converter accepts the opposite forms too, eight digits without '#' and
            // six with it; ConvertBack writes uppercase hex, here A0 and FF.
            Assert.Equal(Color.FromArgb(0x80, 0xFF, 0x01, 0x02), converter.Convert("80FF0102", null, null, null));
            Assert.Equal(Color.FromArgb(0xFF, 0x00, 0xFF, 0x00), converter.Convert("#00FF00", null, null, null));
            Assert.Equal("#8010A0FF", converter.ConvertBack(Color.FromArgb(0x80, 0x10, 0xA0, 0xFF), null, null, null));
        }

        [Fact]
        public void GrayscaleTurnsColoursGrayAndKeepsGrays()
        {
            var bitmap = new WriteableBitmap(2, 1);
            bitmap.Pixels[0] = unchecked((int)0xFFFF0000);
            bitmap.Pixels[1] = unchecked((int)0x80808080);

            bitmap.Grayscale();

            // Pure red becomes 0x4C in every colour channel with alpha kept, while a pixel whose
            // channels are already equal stays as it was, alpha 0x80 included.
            Assert.Equal(unchecked((int)0xFF4C4C4C), bitmap.Pixels[0]);
            Assert.Equal(unchecked((int)0x80808080), bitmap.Pixels[1]);
        }
    }
}
