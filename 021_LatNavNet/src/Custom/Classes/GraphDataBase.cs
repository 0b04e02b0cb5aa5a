/*
 * Base for chart data sources that fill paired X and Y arrays on first read. Subclasses build the
 * protected X and Y arrays in BuildData. The XData and YData getters call it whenever either array
 * is null, so ResetData makes the next read rebuild. On vertical tracks the getters swap the
 * arrays, so callers always see a horizontal layout. The Min and Max properties read through those
 * getters and skip any value DoubleUtility treats as null or a hole for the lateral's null value.
 * The virtual flags default to false and a linear fit, so each subclass turns on only what it
 * supports.
 */
using System;
using System.Linq;
using C1.Win.C1Chart;
using DRANEREL.Charting.Entity;
using DRANEREL.Infrastructure.Collections;
using DRANEREL.Infrastructure.Double;
using System.Data;

namespace LatNavNet.Custom.Classes
{
    public abstract class GraphDataBase : IGraphData
    {
        private static readonly DoubleUtility DoubleUtility = new DoubleUtility();

        public abstract string CheckForErrors();
        protected abstract void BuildData();

        public virtual bool CanHaveSegmentColors => false;
        public virtual FitTypeEnum FitType => FitTypeEnum.Linear;
        public virtual bool SupportsShading => false;
        public virtual bool IsUsedToSetDefaultScale => false;
        public virtual bool IsStandard => false;
        public virtual bool IsFormation => false;
        public virtual bool IsOffset => false;
        public virtual bool IsVertical => Graph.Track.IsVertical;
        /// <summary>
        /// Reading YData here may run BuildData. Values equal to the lateral's null value, or
        /// marked as holes, are left out before the minimum is taken.
        /// </summary>
        public virtual double MinY => YData.Where(y => !DoubleUtility.IsNullOrHoleValue(y,modMain.MemoryManager.Lateral.NullValue)).MinOr(d => d);
        public virtual double MaxY => YData.Where(y => !DoubleUtility.IsNullOrHoleValue(y, modMain.MemoryManager.Lateral.NullValue)).MaxOr(d => d);
        public virtual double MinX => XData.Where(x => !DoubleUtility.IsNullOrHoleValue(x, modMain.MemoryManager.Lateral.NullValue)).MinOr(d => d);
        public virtual double MaxX => XData.Where(x => !DoubleUtility.IsNullOrHoleValue(x, modMain.MemoryManager.Lateral.NullValue)).MaxOr(d => d);
        public virtual bool HasData => true;
        public virtual bool IsDependentOnAxisToPopulate => false;
        protected Graph Graph { get; }
        protected VisualizerGraph VisualizerGraph { get; }

        protected double[] X;
        protected double[] Y;

        protected GraphDataBase(Graph graph, VisualizerGraph vgraph = null)
        {
            Graph = graph;
            VisualizerGraph = vgraph;
        }

        /// <summary>
        /// Clearing both arrays is enough to force a rebuild, because each getter checks both for
        /// null.
        /// </summary>
        public void ResetData()
        {
            X = null;
            Y = null;
        }

        /// <summary>
        /// Only subclasses that map depths to array positions override this; calling it on any
        /// other source throws.
        /// </summary>
        public virtual int GetXIndexForMeasureDepth(double colorStartDepth)
        {
            throw new NotSupportedException();
        }

        public double[] XData
        {
            get
            {
                // A subclass that leaves either array null after BuildData would rebuild on every
                // read, so BuildData always assigns both.
                if (X == null || Y == null) { BuildData(); }
                if (IsVertical == false) { return X; }
                return Y;  //Return this way to keep from doing conversions everywhere else in the codebase.  Controls that use this always assume horizontal.
            }
        }

        public double[] YData
        {
            get
            {
                if (Y == null || X == null) { BuildData(); }
                if (IsVertical == false) { return Y; }
                return X; //Return this way to keep from doing conversions everywhere else in the codebase.  Controls that use this always assume horizontal.
            }
        }


    }
}
