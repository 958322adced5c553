/*
 * Keeps child layers in an evented list and ties them to the group's map. A child added to the
 * list gets the group's Map, and setting the group's Map passes it on to every child. Every change
 * event on the list flags the group for a rerender. OnRender has each visible child render into
 * its own image and paints those images over the group's canvas in list order, so later children
 * cover earlier ones.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DelftTools.Utils.Collections;
using DelftTools.Utils.Collections.Generic;
using GeoAPI.Geometries;
using SharpMap.Api;
using SharpMap.Api.Layers;

namespace SharpMap.Layers
{
    /// <summary>A layer of layers: it renders its visible children in order and spans their extents.</summary>
    public class GroupLayer : Layer
    {
        public GroupLayer()
        {
            Layers = new EventedList<ILayer>();
            Layers.CollectionChanged += (s, e) =>
            {
                var layer = e.Item as ILayer;
                if (e.Action == NotifyCollectionChangeAction.Add && layer != null)
                {
                    layer.Map = Map;
                }
                RenderRequired = true;
            };
        }

        public GroupLayer(string name) : this()
        {
            Name = name;
        }

        public IEventedList<ILayer> Layers { get; private set; }

        public override IMap Map
        {
            get { return base.Map; }
            set
            {
                base.Map = value;
                foreach (var layer in Layers)
                {
                    layer.Map = value;
                }
            }
        }

        public override Envelope Envelope
        {
            get
            {
                var envelope = new Envelope();
                foreach (var layer in Layers)
                {
                    // Children with a null envelope add nothing, and a group with no children
                    // returns a null Envelope.
                    envelope.ExpandToInclude(layer.Envelope);
                }
                return envelope;
            }
        }

        /// <summary>All layers below this one; with includeGroupLayers also the group layers among them.</summary>
        public IEnumerable<ILayer> GetAllLayers(bool includeGroupLayers)
        {
            foreach (var layer in Layers)
            {
                var group = layer as GroupLayer;
                // A group is yielded before its own children, depth first. For [A, G[B]] the
                // result is A, G, B with includeGroupLayers and A, B without it.
                if (group == null || includeGroupLayers)
                {
                    yield return layer;
                }
                if (group != null)
                {
                    foreach (var child in group.GetAllLayers(includeGroupLayers))
                    {
                        yield return child;
                    }
                }
            }
        }

        public override void OnRender(Graphics g, IMap map)
        {
            foreach (var layer in Layers.Where(l => l.Visible))
            {
                // Each child renders against the map passed in, which can differ from the group's
                // own Map.
                layer.Map = map;
                layer.Render();
                g.DrawImage(layer.Image, 0, 0);
            }
        }

        /// <summary>A copy with copies of the children, in lists of its own.</summary>
        public override object Clone()
        {
            // base.Clone builds a new GroupLayer through the parameterless constructor, so
            // clone.Layers is already a separate list. The clone's Map is not copied, so each
            // added child clone gets a null Map from the list handler.
            var clone = (GroupLayer)base.Clone();
            clone.Layers.Clear();
            foreach (var layer in Layers)
            {
                clone.Layers.Add((ILayer)layer.Clone());
            }
            return clone;
        }
    }
}
