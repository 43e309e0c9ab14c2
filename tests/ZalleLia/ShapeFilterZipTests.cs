using System.Collections;
using System.Drawing;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using SliderBarCore;
using Xunit;
using ZalleLia;

namespace Tests.ZalleLiaTests
{
    public class ShapeFilterZipTests
    {
        [Fact]
        public void PolygonKeepsItsAreaThroughHtmlCoordsAndSerialization()
        {
            polygon poly = new polygon(100);
            poly.addPoint(new Point(10, 10));
            poly.addPoint(new Point(60, 12));
            poly.addPoint(new Point(35, 50));
            poly.close();
            string coords = poly.getHtmlCoordsStr(true);
            Assert.Equal("10,10,60,12,35,50", coords);

            polygon loaded = new polygon(100);
            Assert.True(loaded.setFromHtmlCoords(coords.Split(','), 0));
            Assert.Equal(coords, loaded.getHtmlCoordsStr(true));
            Assert.True(loaded.isPointInShape(new Point(35, 25), false));
            Assert.False(loaded.isPointInShape(new Point(5, 45), false));

            polygon copy = (polygon)ZalleLia.global.cloneObjectBySerialize(loaded);
            Assert.Equal(coords, copy.getHtmlCoordsStr(true));
        }

        [Fact]
        public void EachFilterSettingsStringIsReadBackByItsLoader()
        {
            stringUtils sUtils = new stringUtils();
            polygon s = new polygon(100);
            embossFilterClass emboss = new embossFilterClass(s);
            emboss.opacity.opacity = 120;
            edgeDetectionFilterClass edge = new edgeDetectionFilterClass(s);
            edge.opacity.opacity = 30;
            grayScaleClass grey = new grayScaleClass(s);
            grey.opacity.opacity = 200;
            ITransform[] saved = {
                new brightnessClass(s, -40), new contrastClass(s, 25), new blurClass(s, 3),
                emboss, edge, grey, new inverterClass(s, 90),
                new colourFilterClass(s, Color.FromArgb(255, 10, 200, 30)), new fillerClass(s, Color.Teal) };

            foreach (ITransform t in saved)
            {
                string line = t.getSaveSettingsStr();
                string name = line.Substring(0, line.IndexOf('='));
                string val = null;
                Assert.True(new settingsLine(line).loadStr(name, ref val), line);
                ITransform back = load(name, s, sUtils, val);
                Assert.Equal(line, back.getSaveSettingsStr());
            }
        }

        private static ITransform load(string name, IShape s, stringUtils sUtils, string val)
        {
            switch (name)
            {
                case "brightnessClass": return new brightnessClass(s, val);
                case "contrastClass": return new contrastClass(s, val);
                case "blurClass": return new blurClass(s, sUtils, val);
                case "embossFilterClass": return new embossFilterClass(s, sUtils, val);
                case "edgeDetectionFilterClass": return new edgeDetectionFilterClass(s, sUtils, val);
                case "grayScaleClass": return new grayScaleClass(s, sUtils, val);
                case "inverterClass": return new inverterClass(s, sUtils, val);
                case "colourFilterClass": return new colourFilterClass(s, sUtils, val);
                default: return new fillerClass(s, sUtils, val);
            }
        }

        [Fact]
        public void ZipUtilsWritesAndExtractsOnlyTheAskedTypes()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string txt = Path.Combine(dir, "a.txt");
            string other = Path.Combine(dir, "b.bin");
            File.WriteAllText(txt, "shape=1");
            File.WriteAllText(other, "x");
            string zip = Path.Combine(dir, "map.ims");

            iZipUtils zUtils = new ZipUtils();
            zUtils.createZipFile(zip);
            zUtils.addFileToZip(zip, txt, "settings.txt");
            zUtils.addFileToZip(zip, other, "b.bin");
            zUtils.extractFilesToTempFolder(new ArrayList { ".txt" }, "", zip);

            Assert.Equal("shape=1", File.ReadAllText(Path.Combine(zUtils.tempFolder, "settings.txt")));
            Assert.False(File.Exists(Path.Combine(zUtils.tempFolder, "b.bin")));
        }
    }
}
