/*
 * Checks that a three-point polygon keeps its points and hit-testing through an HTML coords
 * string, a reparse and a serialization clone.
 */
using System.Drawing;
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
            // Points come out as comma-joined x,y pairs in insertion order.
            Assert.Equal("10,10,60,12,35,50", coords);

            polygon loaded = new polygon(100);
            Assert.True(loaded.setFromHtmlCoords(coords.Split(','), 0));
            Assert.Equal(coords, loaded.getHtmlCoordsStr(true));
            Assert.True(loaded.isPointInShape(new Point(35, 25), false));
            // At y=45 the left edge from (10,10) to (35,50) sits near x=32, so x=5 lies outside.
            Assert.False(loaded.isPointInShape(new Point(5, 45), false));

            polygon copy = (polygon)ZalleLia.global.cloneObjectBySerialize(loaded);
            Assert.Equal(coords, copy.getHtmlCoordsStr(true));
        }
    }
}
