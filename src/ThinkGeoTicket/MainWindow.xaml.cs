/*
 * Lets the user draw polygons on a map, keep them in an in-memory layer, and then move them into
 * the edit overlay so they can be reshaped. On load, the map gets one overlay holding a layer
 * stored under the key "InMem". Button_Click turns on polygon tracking, and
 * trackOverlay_TrackEnded adds the drawn shape to that layer, clears the sketch and turns tracking
 * off again. Button_Click_1 copies the stored features into the edit layer and builds their
 * control points. Both handlers find the layer by the "InMem" key, so it must match the key used
 * on load.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ThinkGeo.MapSuite.Core;
using ThinkGeo.MapSuite.WpfDesktopEdition;

namespace _20131004_TicketThinkgeo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void wpfMap1_Loaded(object sender, RoutedEventArgs e)
        {
            wpfMap1.MapUnit = GeographyUnit.Meter;


            InMemoryFeatureLayer inMemoryFeatureLayer = new InMemoryFeatureLayer();
            ZoomLevelSet zoomLevelSet = new ZoomLevelSet();

            // Only ZoomLevel01 is styled, and ApplyUntilZoomLevel carries that style through level
            // 20, so the polygons are drawn at every level in that range.
            zoomLevelSet.ZoomLevel01.DefaultAreaStyle = AreaStyles.CreateSimpleAreaStyle(GeoColor.FromArgb(125, 94, 139, 229), GeoColor.SimpleColors.LightOrange, 5);
            zoomLevelSet.ZoomLevel01.ApplyUntilZoomLevel = ApplyUntilZoomLevel.Level20;
            inMemoryFeatureLayer.ZoomLevelSet = zoomLevelSet;

           
            LayerOverlay layerOverlay = new LayerOverlay();
            layerOverlay.Layers.Add("InMem", inMemoryFeatureLayer);
            wpfMap1.Overlays.Add(layerOverlay);
            wpfMap1.Refresh();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            wpfMap1.TrackOverlay.TrackMode = TrackMode.Polygon;
            // Removing the handler before adding it keeps repeated clicks from attaching it twice,
            // which would add each drawn polygon twice.
            wpfMap1.TrackOverlay.TrackEnded -= new EventHandler<TrackEndedTrackInteractiveOverlayEventArgs>(trackOverlay_TrackEnded);
            wpfMap1.TrackOverlay.TrackEnded += new EventHandler<TrackEndedTrackInteractiveOverlayEventArgs>(trackOverlay_TrackEnded);//add an event handler for trackEnded
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            foreach (Feature feature in ((InMemoryFeatureLayer)wpfMap1.FindFeatureLayer("InMem")).InternalFeatures)
            {//Add the feature to the editable layer so that the object can be edited.
                // The id check keeps features already in the edit layer from being added again on
                // later clicks.
                if (wpfMap1.EditOverlay.EditShapesLayer.InternalFeatures[feature.Id] == null)
                    wpfMap1.EditOverlay.EditShapesLayer.InternalFeatures.Add(feature.Id, feature);
            }
            wpfMap1.EditOverlay.CalculateAllControlPoints();//Calculate the control points for making it editable
            wpfMap1.Refresh();

        }


        void trackOverlay_TrackEnded(object sender, TrackEndedTrackInteractiveOverlayEventArgs e)
        {
            InMemoryFeatureLayer inMemoryFeatureLayer = (InMemoryFeatureLayer)wpfMap1.FindFeatureLayer("InMem");


            // After the drawn shape is stored in the layer, the tracking layer is cleared so the
            // sketch is not drawn on top of the stored feature.
            inMemoryFeatureLayer.InternalFeatures.Add(e.TrackShape.GetFeature());

            ((TrackInteractiveOverlay)sender).TrackShapeLayer.InternalFeatures.Clear();

            // Turning tracking off and detaching the handler mean each Button_Click allows exactly
            // one polygon to be drawn.
            wpfMap1.TrackOverlay.TrackMode = TrackMode.None;
            wpfMap1.TrackOverlay.TrackEnded -= new EventHandler<TrackEndedTrackInteractiveOverlayEventArgs>(trackOverlay_TrackEnded);//remove the event handler for trackEnded
            wpfMap1.Refresh();
        }

    }
}
