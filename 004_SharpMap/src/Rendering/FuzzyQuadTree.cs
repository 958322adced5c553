/*
 * Builds a spatial index over a list of records, keyed by each record's position in the list, that
 * can return a thinned random sample of the hits instead of all of them. Create builds a quadtree
 * of fixed depth in which only the nodes at the deepest level hold index lists. Each record's
 * index goes into every leaf its bounding box touches, either in sequence or through four parallel
 * workers, one per root quadrant. GetIndices walks down to the leaves the search rectangle
 * touches. When ActFuzzy is set, it takes from each leaf a number of indices that grows as the
 * search area shrinks. A record that touches several leaves can appear more than once in the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DelftTools.Utils;
using DelftTools.Utils.Threading;

namespace SharpMap.Rendering
{
    public class FuzzyQuadTree
    {
        private readonly int maxLevels;
        private readonly FuzzyQTNode rootNode;
        /// <summary>
        /// Divisor for the number of indices taken per leaf, so larger values thin the result more;
        /// GetIndices replaces zero or negative values with 0.2.
        /// </summary>
        public float sizeOfElement;
        private bool actFuzzy = true;

        private FuzzyQuadTree(RectangleF bounds, int maxLevels)
        {
            this.maxLevels = maxLevels;
            rootNode = new FuzzyQTNode(bounds, 0, this);
        }

        public bool ActFuzzy
        {
            get { return actFuzzy; }
            set { actFuzzy = value; }
        }

        private void Insert(int recordIndex, RectangleF bounds)
        {
            rootNode.Insert(recordIndex, ref bounds);
        }

        public IEnumerable<int> GetIndices(ref RectangleF rect)
        {
            if (sizeOfElement <= 0f)
            {
                sizeOfElement = 0.2f;
            }

            if (!rootNode.Bounds.IntersectsWith(rect))
            {
                return Enumerable.Empty<int>();
            }

            var rootArea = rootNode.Bounds.Width * rootNode.Bounds.Height;
            var searchArea = rect.Width * rect.Height;
            // Ratio of the tree's area to the search area: 1 when the search covers the whole
            // tree, 16 for a rectangle a quarter as wide and a quarter as high.
            var ratio = rootArea / searchArea;

            // Seeding from the ratio makes repeated searches of the same size pick the same
            // sample; Rand is static, so all trees and searches share it.
            FuzzyQTNode.Rand = new Random((int)(10000f * ratio));

            var indices = new List<int>();
            rootNode.GetIndices(ref rect, indices, ratio);
            return indices;
        }

        public static FuzzyQuadTree Create<T>(RectangleF extends, IList<T> objects, Func<T, RectangleF> boundingBoxMethod, float fixedPixelSizeOfElement = 1f, bool createMultiThreaded = true)
        {
            // Grows each side by 1% of the size, so boxes on the edge of the given extent still
            // touch a root quadrant.
            extends.Inflate(extends.Width * 0.01f, extends.Height * 0.01f);

            // Integer division: fewer than 3000 objects give Log(0), which is negative infinity,
            // and the depth falls back to 4; 3,000,000 objects give log base 4 of 1000, about
            // 4.98, truncated to 4; 30,000,000 give about 6.64, truncated to 6.
            var levels = Math.Log(objects.Count / 3000) / Math.Log(4d);
            var maxLevels = (int)Math.Max(4d, levels);

            var tree = new FuzzyQuadTree(extends, maxLevels) { sizeOfElement = fixedPixelSizeOfElement };

            if (createMultiThreaded)
            {
                CreateQuadTreeMultiThreaded(objects, boundingBoxMethod, tree);
            }
            else
            {
                for (int i = 0; i < objects.Count; i++)
                {
                    tree.Insert(i, boundingBoxMethod(objects[i]));
                }
            }

            return tree;
        }

        private static void CreateQuadTreeMultiThreaded<T>(IList<T> objects, Func<T, RectangleF> boundingBoxMethod, FuzzyQuadTree tree)
        {
            var buildData = new TreeBuildData<T> { objects = objects };

            // The root's children are made first, so each worker owns one quadrant subtree and no
            // two workers write to the same node.
            tree.rootNode.CreateChildren();

            var worker = new ThreadedWorker(false);

            // Bounding boxes are computed once, before the workers start, and after that all four
            // only read them.
            buildData.bounds = new ChunkedArray<RectangleF>(buildData.objects.Count);
            for (int i = 0; i < buildData.objects.Count; i++)
            {
                buildData.bounds[i] = boundingBoxMethod(buildData.objects[i]);
            }

            for (int i = 0; i < 4; i++)
            {
                var inserter = new ChildTreeInserter<T>
                    {
                        BuildData = buildData,
                        subQuadTree = tree.rootNode.children[i]
                    };
                worker.ProcessWorkItemAsync(inserter.InsertIntersecting);
            }

            worker.WaitTillAllWorkItemsDone();
        }

        private class FuzzyQTNode
        {
            protected const int TL = 0;
            protected const int TR = 1;
            protected const int BL = 2;
            protected const int BR = 3;

            internal static Random Rand = new Random();

            internal RectangleF _bounds;
            internal FuzzyQTNode[] children;
            private int _level;
            internal List<int> indexList;
            private FuzzyQuadTree tree;

            public FuzzyQTNode(RectangleF bounds, int level, FuzzyQuadTree tree)
            {
                this.tree = tree;
                _bounds = bounds;
                _level = level;

                // Only nodes at the deepest level get an index list; every other node holds
                // records only through its children.
                if (_level == tree.maxLevels)
                {
                    indexList = new List<int>();
                }
            }

            public RectangleF Bounds
            {
                get { return _bounds; }
            }

            internal void CreateChildren()
            {
                var midX = 0.5f * (_bounds.Left + _bounds.Right);
                var midY = 0.5f * (_bounds.Top + _bounds.Bottom);

                children = new FuzzyQTNode[4];
                children[TL] = new FuzzyQTNode(RectangleF.FromLTRB(_bounds.Left, _bounds.Top, midX, midY), _level + 1, tree);
                children[TR] = new FuzzyQTNode(RectangleF.FromLTRB(midX, _bounds.Top, _bounds.Right, midY), _level + 1, tree);
                children[BL] = new FuzzyQTNode(RectangleF.FromLTRB(_bounds.Left, midY, midX, _bounds.Bottom), _level + 1, tree);
                children[BR] = new FuzzyQTNode(RectangleF.FromLTRB(midX, midY, _bounds.Right, _bounds.Bottom), _level + 1, tree);
            }

            internal virtual void Insert(int recordIndex, ref RectangleF recBounds)
            {
                // A leaf keeps every index that reaches it, with no capacity limit and no further
                // split.
                if (_level == tree.maxLevels)
                {
                    indexList.Add(recordIndex);
                    return;
                }

                if (children == null)
                {
                    CreateChildren();
                }

                int insertCount = 0;

                // Each quadrant is tested on its own, so a box on a dividing line goes into every
                // child it touches.
                if (CheckIntersect(ref children[TL]._bounds, ref recBounds))
                {
                    insertCount++;
                    children[TL].Insert(recordIndex, ref recBounds);
                }
                if (CheckIntersect(ref children[TR]._bounds, ref recBounds))
                {
                    insertCount++;
                    children[TR].Insert(recordIndex, ref recBounds);
                }
                if (CheckIntersect(ref children[BL]._bounds, ref recBounds))
                {
                    insertCount++;
                    children[BL].Insert(recordIndex, ref recBounds);
                }
                if (CheckIntersect(ref children[BR]._bounds, ref recBounds))
                {
                    insertCount++;
                    children[BR].Insert(recordIndex, ref recBounds);
                }

                // Reached when the box touches none of the children, that is, when it lies outside
                // this node; the multithreaded build never calls the root's Insert, so there such
                // records are skipped instead.
                if (insertCount == 0)
                {
                    throw new InvalidOperationException("Not inserted!");
                }
            }

            internal static bool CheckIntersect(ref RectangleF one, ref RectangleF two)
            {
                // Touching edges count as overlap, unlike RectangleF.IntersectsWith used on the
                // root in GetIndices, which needs a positive overlap.
                return one.X <= two.Right && two.X <= one.Right && one.Y <= two.Bottom && two.Y <= one.Bottom;
            }

            internal virtual void GetIndices(ref RectangleF rect, List<int> indices, float ratioToSearchRectangle)
            {
                if (children != null)
                {
                    // Quartered per level to match each child's quarter area, so summed over all
                    // leaves of the tree it still equals the root ratio.
                    var childRatio = ratioToSearchRectangle / 4f;

                    if (CheckIntersect(ref children[TL]._bounds, ref rect))
                    {
                        children[TL].GetIndices(ref rect, indices, childRatio);
                    }
                    if (CheckIntersect(ref children[TR]._bounds, ref rect))
                    {
                        children[TR].GetIndices(ref rect, indices, childRatio);
                    }
                    if (CheckIntersect(ref children[BL]._bounds, ref rect))
                    {
                        children[BL].GetIndices(ref rect, indices, childRatio);
                    }
                    if (CheckIntersect(ref children[BR]._bounds, ref rect))
                    {
                        children[BR].GetIndices(ref rect, indices, childRatio);
                    }
                    return;
                }

                // Inner nodes that no record reached have neither children nor a list.
                if (indexList == null || indexList.Count <= 0)
                {
                    return;
                }

                if (!tree.actFuzzy)
                {
                    indices.AddRange(indexList);
                    return;
                }

                // Example: a whole-tree search (ratio 1) with four levels and sizeOfElement 1
                // gives each leaf 640000/256 = 2500 indices, about 640000 over all 256 leaves; a
                // search a quarter as wide and high takes 16 times as many per leaf, and at least
                // one is always taken.
                var amount = ratioToSearchRectangle * 640000f / tree.sizeOfElement;
                var amountToTake = (int)Math.Max(1f, amount);
                indices.AddRange(TakeSpreaded(indexList, amountToTake));
            }

            private static IEnumerable<T> TakeSpreaded<T>(IList<T> indices, int amountToTake)
            {
                // A leaf with no more than the wanted number is returned whole, without a copy.
                if (indices.Count <= amountToTake)
                {
                    return indices;
                }

                var result = new List<T>();
                for (int i = 0; i < indices.Count; i++)
                {
                    // Each item is taken with probability still-needed over still-left, which
                    // gives exactly amountToTake items in list order, each equally likely: taking
                    // 3 of 10, the first has chance 3/10, and once needed equals left the chance
                    // is 1, which NextDouble is always below, so all the rest are taken.
                    var chance = (double)(amountToTake - result.Count) / (indices.Count - i);
                    if (Rand.NextDouble() < chance)
                    {
                        result.Add(indices[i]);
                    }
                }
                return result;
            }
        }

        private sealed class TreeBuildData<T>
        {
            public ChunkedArray<RectangleF> bounds;
            public IList<T> objects;
        }

        private sealed class ChildTreeInserter<T>
        {
            public TreeBuildData<T> BuildData;
            public FuzzyQTNode subQuadTree;

            /// <summary>
            /// Runs on a worker thread; the indices stored are positions in the shared objects
            /// list.
            /// </summary>
            public void InsertIntersecting()
            {
                for (int i = 0; i < BuildData.objects.Count; i++)
                {
                    var bounds = BuildData.bounds[i];
                    if (FuzzyQTNode.CheckIntersect(ref subQuadTree._bounds, ref bounds))
                    {
                        subQuadTree.Insert(i, ref bounds);
                    }
                }
            }
        }
    }
}
