// Stand-in for ThinkGeo Map Suite WPF Desktop Edition, a licensed map control: it keeps what ThinkGeoTicket
// sets, tracks polygons from clicks and calculates control points, but draws nothing.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ThinkGeo.MapSuite.Core;

namespace ThinkGeo.MapSuite.Core
{
    public enum GeographyUnit
    {
        Meter
    }

    public enum ApplyUntilZoomLevel
    {
        Level20
    }

    public class GeoCollection<T> : List<T>
    {
        private readonly Dictionary<string, T> keyedItems = new Dictionary<string, T>();

        public T this[string key]
        {
            get { return keyedItems.TryGetValue(key, out T item) ? item : default(T); }
        }

        public void Add(string key, T item)
        {
            keyedItems[key] = item;
            Add(item);
        }

        public new void Clear()
        {
            keyedItems.Clear();
            base.Clear();
        }
    }

    public class GeoColor
    {
        public Color Color { get; private set; }

        public static GeoColor FromArgb(int alpha, int red, int green, int blue)
        {
            return new GeoColor { Color = Color.FromArgb((byte)alpha, (byte)red, (byte)green, (byte)blue) };
        }

        public static class SimpleColors
        {
            public static GeoColor LightOrange
            {
                get { return FromArgb(255, 255, 200, 120); }
            }
        }
    }

    public class AreaStyle
    {
        public GeoColor FillColor { get; set; }
        public GeoColor OutlineColor { get; set; }
        public float OutlineWidth { get; set; }
    }

    public static class AreaStyles
    {
        public static AreaStyle CreateSimpleAreaStyle(GeoColor fillColor, GeoColor outlineColor, float outlineWidth)
        {
            return new AreaStyle { FillColor = fillColor, OutlineColor = outlineColor, OutlineWidth = outlineWidth };
        }
    }

    public class ZoomLevel
    {
        public AreaStyle DefaultAreaStyle { get; set; }
        public ApplyUntilZoomLevel ApplyUntilZoomLevel { get; set; }
    }

    public class ZoomLevelSet
    {
        public ZoomLevel ZoomLevel01 { get; } = new ZoomLevel();
    }

    public class PolygonShape
    {
        public List<Point> Vertices { get; } = new List<Point>();

        public Feature GetFeature()
        {
            return new Feature(this);
        }
    }

    public class Feature
    {
        public Feature(PolygonShape shape)
        {
            Shape = shape;
        }

        public string Id { get; } = Guid.NewGuid().ToString();
        public PolygonShape Shape { get; }
    }

    public abstract class FeatureLayer
    {
        public ZoomLevelSet ZoomLevelSet { get; set; }
    }

    public class InMemoryFeatureLayer : FeatureLayer
    {
        public GeoCollection<Feature> InternalFeatures { get; } = new GeoCollection<Feature>();
    }
}

namespace ThinkGeo.MapSuite.WpfDesktopEdition
{
    public enum TrackMode
    {
        None,
        Polygon
    }

    public abstract class Overlay
    {
    }

    public class LayerOverlay : Overlay
    {
        public GeoCollection<FeatureLayer> Layers { get; } = new GeoCollection<FeatureLayer>();
    }

    public class TrackEndedTrackInteractiveOverlayEventArgs : EventArgs
    {
        public TrackEndedTrackInteractiveOverlayEventArgs(PolygonShape trackShape)
        {
            TrackShape = trackShape;
        }

        public PolygonShape TrackShape { get; }
    }

    public class TrackInteractiveOverlay : Overlay
    {
        private PolygonShape trackShape;

        public TrackMode TrackMode { get; set; }
        public InMemoryFeatureLayer TrackShapeLayer { get; } = new InMemoryFeatureLayer();

        public event EventHandler<TrackEndedTrackInteractiveOverlayEventArgs> TrackEnded;

        // A click adds a vertex to the polygon being tracked; a double click ends it.
        internal void Click(Point position, int clickCount)
        {
            if (TrackMode != TrackMode.Polygon)
            {
                return;
            }
            if (clickCount == 1)
            {
                if (trackShape == null)
                {
                    trackShape = new PolygonShape();
                    TrackShapeLayer.InternalFeatures.Add(trackShape.GetFeature());
                }
                trackShape.Vertices.Add(position);
            }
            else if (trackShape != null)
            {
                PolygonShape trackedShape = trackShape;
                trackShape = null;
                TrackEnded?.Invoke(this, new TrackEndedTrackInteractiveOverlayEventArgs(trackedShape));
            }
        }
    }

    public class EditInteractiveOverlay : Overlay
    {
        private readonly List<Point> controlPoints = new List<Point>();

        public InMemoryFeatureLayer EditShapesLayer { get; } = new InMemoryFeatureLayer();

        public void CalculateAllControlPoints()
        {
            controlPoints.Clear();
            foreach (Feature feature in EditShapesLayer.InternalFeatures)
            {
                controlPoints.AddRange(feature.Shape.Vertices);
            }
        }
    }

    public class WpfMap : Canvas
    {
        public WpfMap()
        {
            Background = Brushes.Transparent;//so that clicks reach the map
        }

        public GeographyUnit MapUnit { get; set; }
        public GeoCollection<Overlay> Overlays { get; } = new GeoCollection<Overlay>();
        public TrackInteractiveOverlay TrackOverlay { get; } = new TrackInteractiveOverlay();
        public EditInteractiveOverlay EditOverlay { get; } = new EditInteractiveOverlay();

        public FeatureLayer FindFeatureLayer(string key)
        {
            foreach (Overlay overlay in Overlays)
            {
                if (overlay is LayerOverlay layerOverlay && layerOverlay.Layers[key] != null)
                {
                    return layerOverlay.Layers[key];
                }
            }
            return null;
        }

        public void Refresh()
        {
            // Unlike the library's WpfMap.Refresh, which redraws the map's overlays, this stub
            // only invalidates the canvas, and no overlay, layer or style is rendered.
            InvalidateVisual();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            TrackOverlay.Click(e.GetPosition(this), e.ClickCount);
        }
    }
}
