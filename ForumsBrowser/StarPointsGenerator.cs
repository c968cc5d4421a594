/*
 * Builds the outline of a star polygon as a WPF point list, fitted to a radius-by-radius box. Tips
 * sit evenly on a circle. Each inner corner is where two chords cross between neighbouring tips,
 * and tips and corners alternate in the result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Linq;
using System.Linq.Expressions;

namespace ForumsBrowser
{
  public static class StarPointsGenerator
  {
    public static PointCollection Generate(double radius, int numberOfPoints)
    {
      return GetStarPoints(numberOfPoints, radius);
    }

    private static PointCollection GetStarPoints( int pointcount, double radius )
    {
      var points = new PointCollection();

      //compute points on a circle
      var outerPoints = OuterPoints(pointcount, radius / 2).ToList();

      //compute intersections of startlines f(x+2) and f(x-2)
      var innerPoints = GetInnerPoints(outerPoints).ToList();

      //merge both lists
      for (int i = 0; i < outerPoints.Count; i++)
      {
        points.Add(outerPoints[i]);
        points.Add(innerPoints[i]);
      }

      return points;
    }

    private static IEnumerable<Point> OuterPoints(int pointcount, double radius)
    {
      double angle = 360f / pointcount;

      for (int i = 0; i < pointcount; i++)
      {
        yield return GetCircumferencePoint(radius, radius, radius, angle * i);
      }
    }

    private static Point GetCircumferencePoint(double radius, double originX, double originY, double angle)
    {
      double x = originX + radius * Math.Sin(angle * Math.PI / 180);
      // The negated cosine puts angle 0 at the top centre, and with y growing downward, later tips
      // go clockwise.
      double y = originY + radius * -Math.Cos(angle * Math.PI / 180);

      return new Point(x, y);
    }

    private static IEnumerable<Point> GetInnerPoints(List<Point> points)
    {
      foreach (var i in Enumerable.Range(0, points.Count))
      {
        // Indices wrap modulo the count, so for i = 0 with five tips this picks 4, 0, 1, 2.
        var range = from index in new[] { -1, 0, 1, 2 }
                    select points[(i + points.Count + index) % points.Count];

        var rangeArray = range.ToArray();

        // Chord i-1 to i+1 crosses chord i to i+2.
        yield return FindIntersection(rangeArray[0], rangeArray[2], rangeArray[1], rangeArray[3]);
      }
    }

    private static Point FindIntersection(Point p1, Point p2, Point p3, Point p4)
    {
      // Store the values for fast access and easy- equations-to-code conversion
      double x1 = p1.X, x2 = p2.X, x3 = p3.X, x4 = p4.X;
      double y1 = p1.Y, y2 = p2.Y, y3 = p3.Y, y4 = p4.Y;

      double m1 = (y2 - y1) / (x2 - x1);
      double m2 = (y4 - y3) / (x4 - x3);

      double yInt1 = y1 - m1 * x1;
      double yInt2 = y3 - m2 * x3;

      double x = (yInt2 - yInt1) / (m1 - m2);

      double y = m1 * x + yInt1;
      return new Point(x, y);
    }
  }
}
