/*
 * Wraps one cached ontology-tool belon together with its attached edges, grouped by role: seroids,
 * vertex edges, context edges, edge type and the A to D values, and derives a direction and
 * endpoint sets from them. Callers fill the dictionaries and EdgeTypeEdge after construction.
 * FillSemanticDirectionDataByEdgeType must then run before Direction or the four sets are read,
 * because the sets stay null until it does. Equality, hash code and text all come from the wrapped
 * belon.
 */
using OntologyUmkb.Models.Cache.Container;
using OntologyUmkb.Models.Enums;
using System.Collections.Generic;
using UMKBCoreAPI.Interfaces;

namespace OntologyUmkb.Models.Cache.Decorators
{
    internal class OntologyTool
    {
        internal CacheBelon Belon { get { return belon; } }
        internal CacheBelon Beloid { get; set; }

        internal Dictionary<ILibId, CacheBelon> BaseSeroids { get { return baseSeroids; } }
        internal Dictionary<ILibId, CacheBelon> CrucialSeroids { get { return crucialSeroids; } }
        internal CacheBelon EdgeTypeEdge { get; set; }

        internal Dictionary<ILibId, CacheBelon> LeftVertexEdges { get { return leftVertexEdges; } }
        internal Dictionary<ILibId, CacheBelon> RightVertexEdges { get { return rightVertexEdges; } }

        internal Dictionary<ILibId, CacheBelon> RightVertexConceptEdges { get { return rightVertexConceptEdges; } }
        internal Dictionary<ILibId, CacheBelon> AccessContextEdges { get { return accessContextEdges; } }

        internal ValueABCD ValueA => valueA;
        internal ValueABCD ValueB => valueB;
        internal ValueABCD ValueC => valueC;
        internal ValueABCD ValueD => valueD;

        /// <summary>
        /// Set only by FillSemanticDirectionDataByEdgeType; until it runs, the four sets below are
        /// null.
        /// </summary>
        internal EdgeDirection Direction { get; private set; }
        internal HashSet<ILibId> FromSeroid { get; private set; }
        internal HashSet<ILibId> ToSeroid { get; private set; }
        internal HashSet<ILibId> FromSerons { get; private set; }
        internal HashSet<ILibId> ToSerons { get; private set; }

        readonly CacheBelon belon;
        readonly Dictionary<ILibId, CacheBelon> baseSeroids;
        readonly Dictionary<ILibId, CacheBelon> crucialSeroids;
        readonly Dictionary<ILibId, CacheBelon> leftVertexEdges;
        readonly Dictionary<ILibId, CacheBelon> rightVertexEdges;
        readonly Dictionary<ILibId, CacheBelon> rightVertexConceptEdges;
        readonly Dictionary<ILibId, CacheBelon> accessContextEdges;
        readonly ValueABCD valueA;
        readonly ValueABCD valueB;
        readonly ValueABCD valueC;
        readonly ValueABCD valueD;



        /// <summary>
        /// Every edge dictionary starts empty with the shared ILibId comparer, and the four
        /// ValueABCD holders are created here so they are never null.
        /// </summary>
        internal OntologyTool(CacheBelon belon)
        {
            this.belon = belon;

            baseSeroids = new Dictionary<ILibId, CacheBelon>(Common.Consts.ILibIdEqualityComparer);
            crucialSeroids = new Dictionary<ILibId, CacheBelon>(Common.Consts.ILibIdEqualityComparer);
            leftVertexEdges = new Dictionary<ILibId, CacheBelon>(Common.Consts.ILibIdEqualityComparer);
            rightVertexEdges = new Dictionary<ILibId, CacheBelon>(Common.Consts.ILibIdEqualityComparer);
            rightVertexConceptEdges = new Dictionary<ILibId, CacheBelon>(Common.Consts.ILibIdEqualityComparer);
            accessContextEdges = new Dictionary<ILibId, CacheBelon>(Common.Consts.ILibIdEqualityComparer);
            valueA = new ValueABCD();
            valueB = new ValueABCD();
            valueC = new ValueABCD();
            valueD = new ValueABCD();
        }

        internal void FillSemanticDirectionDataByEdgeType()
        {
            // With no edge-type edge, or one without ValueA, the tool takes BaseToCrucial, the
            // same as an explicit 0.
            if (EdgeTypeEdge?.ValueA == null)
            {
                Direction = EdgeDirection.BaseToCrucial;
                FromSeroid = TakeSeroids(BaseSeroids);
                ToSeroid = TakeSeroids(CrucialSeroids);
                FromSerons = TakeActiveSerons(LeftVertexEdges);
                ToSerons = TakeActiveSerons(RightVertexEdges);
                return;
            }
            // ValueA picks the direction: 0 and 2 keep base as the source side and left vertices
            // as From, 1 swaps both base/crucial and left/right, and any other value falls back to
            // BaseToCrucial. E.g. ValueA = 1 makes FromSerons the active right-vertex ids.
            switch (EdgeTypeEdge.ValueA.Value)
            {
                case 0:
                    Direction = EdgeDirection.BaseToCrucial;
                    FromSeroid = TakeSeroids(BaseSeroids);
                    ToSeroid = TakeSeroids(CrucialSeroids);
                    FromSerons = TakeActiveSerons(LeftVertexEdges);
                    ToSerons = TakeActiveSerons(RightVertexEdges);
                    break;
                case 1:
                    Direction = EdgeDirection.CrucialToBase;
                    FromSeroid = TakeSeroids(CrucialSeroids);
                    ToSeroid = TakeSeroids(BaseSeroids);
                    FromSerons = TakeActiveSerons(RightVertexEdges);
                    ToSerons = TakeActiveSerons(LeftVertexEdges);
                    break;
                case 2:
                    // The sets are filled exactly as for BaseToCrucial; only Direction differs.
                    Direction = EdgeDirection.BothDirection;
                    FromSeroid = TakeSeroids(BaseSeroids);
                    ToSeroid = TakeSeroids(CrucialSeroids);
                    FromSerons = TakeActiveSerons(LeftVertexEdges);
                    ToSerons = TakeActiveSerons(RightVertexEdges);
                    break;
                default:
                    Direction = EdgeDirection.BaseToCrucial;
                    FromSeroid = TakeSeroids(BaseSeroids);
                    ToSeroid = TakeSeroids(CrucialSeroids);
                    FromSerons = TakeActiveSerons(LeftVertexEdges);
                    ToSerons = TakeActiveSerons(RightVertexEdges);
                    break;
            }
        }
        /// <summary>
        /// Keeps the IdB of each edge whose ValueA equals 1; null or any other number leaves the
        /// seron out, e.g. edges with ValueA 1, 0 and null yield one id.
        /// </summary>
        HashSet<ILibId> TakeActiveSerons(Dictionary<ILibId, CacheBelon> map)
        {
            HashSet<ILibId> result = new HashSet<ILibId>(Common.Consts.ILibIdEqualityComparer);
            foreach (var kvp in map)
            {
                if (kvp.Value.ValueA == 1)
                    result.Add(kvp.Value.IdB);
            }

            return result;
        }
        /// <summary>
        /// Takes every edge's IdB whatever its values; the dictionary key itself is not used.
        /// </summary>
        HashSet<ILibId> TakeSeroids(Dictionary<ILibId, CacheBelon> map)
        {
            HashSet<ILibId> result = new HashSet<ILibId>(Common.Consts.ILibIdEqualityComparer);
            foreach (var kvp in map)
            {
                result.Add(kvp.Value.IdB);
            }
            return result;
        }

        // Переопределение метода GetHashCode
        public override int GetHashCode()
        {
            // Генерация хэш-кода на основе ключевых полей
            return belon.GetHashCode();
        }
        /// <summary>
        /// Wrappers of equal belons are equal, in line with GetHashCode.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Wrappers compare only by belon, whatever their edge dictionaries hold, so a hash set
            // keeps one wrapper per belon.
            return obj is OntologyTool other && belon.Equals(other.belon);
        }
        public override string ToString()
        {
            return belon.ToString();
        }
    }
}
