/*
 * Read model for an ontology tool, identified by a library/id pair. The constructor keeps the
 * lists it is given. It then calls FillSemanticDirectionDataByEdgeType, which points the From/To
 * seroid and seron properties at those same lists in an order set by Direction. Hashing, equality
 * and ordering read only Lib and Id.
 */
using System;
using System.Collections.Generic;
using OntologyUmkb.Models.Enums;
using UMKBCoreAPI.Common;
using UMKBCoreAPI.Interfaces;

namespace OntologyUmkb.Models.External.OntologyTools
{
    public class OntologyTool : ILibId, IEquatable<OntologyTool>, IComparable<OntologyTool>
    {
        private readonly ushort lib;

        private readonly uint id;

        public ushort Lib => lib;

        public uint Id => id;


        private readonly ILibId beloid;

        public ILibId Beloid => beloid;


        private readonly List<ILibId> baseSeroids;

        public List<ILibId> BaseSeroids => baseSeroids;


        private readonly List<ILibId> crucialSeroids;

        public List<ILibId> CrucialSeroids => crucialSeroids;


        private readonly EdgeDirection direction;

        public EdgeDirection Direction => direction;


        private readonly uint edgeType;

        public uint EdgeType => edgeType;


        private readonly List<uint> leftVertexLevels;

        public List<uint> LeftVertexLevels => leftVertexLevels;


        private readonly List<uint> rightVertexLevels;

        public List<uint> RightVertexLevels => rightVertexLevels;


        private readonly List<ILibId> rightPointConcepts;

        /// <summary>
        /// The property name differs from the field name, but both refer to the same list of
        /// right-point concepts.
        /// </summary>
        public List<ILibId> RightVertexConcept => rightPointConcepts;

        private readonly List<ILibId> accessContexts;

        public List<ILibId> AccessContexts => accessContexts;


        private readonly ValueABCD valueA;

        public ValueABCD ValueA => valueA;


        private readonly ValueABCD valueB;

        public ValueABCD ValueB => valueB;


        private readonly ValueABCD valueC;

        public ValueABCD ValueC => valueC;


        private readonly ValueABCD valueD;

        public ValueABCD ValueD => valueD;


        /// <summary>
        /// The From/To properties have private setters and are assigned only by
        /// FillSemanticDirectionDataByEdgeType.
        /// </summary>
        public List<ILibId> FromSeroid
        {
            get;
            private set;
        }

        public List<ILibId> ToSeroid
        {
            get;
            private set;
        }

        public List<uint> FromSerons
        {
            get;
            private set;
        }

        public List<uint> ToSerons
        {
            get;
            private set;
        }

        /// <summary>
        /// The lists are assigned, not copied, so later changes made through the caller's
        /// references show up in this tool and in its From/To views.
        /// </summary>
        public OntologyTool(ILibId libId, ILibId beloid, List<ILibId> baseSeroids, List<ILibId> crucialSeroids,
            EdgeDirection direction, uint edgeType, List<uint> leftPointLevels, List<uint> rightPointLevels, List<ILibId> rightPointConcepts, List<ILibId> accessContexts, 
            ValueABCD valueA, ValueABCD valueB, ValueABCD valueC, ValueABCD valueD)
        {
            lib = libId.Lib;
            id = libId.Id;

            this.beloid = beloid;
            this.direction = direction;
            this.edgeType = edgeType;

            this.baseSeroids = baseSeroids;
            this.crucialSeroids = crucialSeroids;

            // The parameter named rightPointLevels becomes the right vertex levels, and
            // leftPointLevels becomes the left vertex levels.
            rightVertexLevels = rightPointLevels;
            leftVertexLevels = leftPointLevels;

            this.rightPointConcepts = rightPointConcepts;
            this.accessContexts = accessContexts;

            this.valueA = valueA;
            this.valueB = valueB;
            this.valueC = valueC;
            this.valueD = valueD;

            // This call has to stay after every field assignment, because it reads the list fields
            // to build the direction views.
            FillSemanticDirectionDataByEdgeType();
        }

        /// <summary>
        /// BaseToCrucial and BothDirection map base seroids and left levels to the From side, while
        /// CrucialToBase swaps both pairs. Any other direction value leaves all four properties
        /// null.
        /// </summary>
        private void FillSemanticDirectionDataByEdgeType()
        {
            switch (direction)
            {
                case EdgeDirection.BaseToCrucial:
                    FromSeroid = baseSeroids;
                    ToSeroid = crucialSeroids;
                    FromSerons = leftVertexLevels;
                    ToSerons = rightVertexLevels;
                    break;
                case EdgeDirection.CrucialToBase:
                    FromSeroid = crucialSeroids;
                    ToSeroid = baseSeroids;
                    FromSerons = rightVertexLevels;
                    ToSerons = leftVertexLevels;
                    break;
                case EdgeDirection.BothDirection:
                    FromSeroid = baseSeroids;
                    ToSeroid = crucialSeroids;
                    FromSerons = leftVertexLevels;
                    ToSerons = rightVertexLevels;
                    break;
            }
        }
        
        /// <summary>
        /// Equal tools must hash alike, so the hash uses the same Lib and Id that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Lib, Id);
        }

        public override bool Equals(object obj)
        {
            return obj is OntologyTool other && Equals(other);
        }

        public bool Equals(OntologyTool other)
        {
            return Lib == other.Lib && Id == other.Id;
        }

        public int CompareTo(OntologyTool other)
        {
            var c = Lib.CompareTo(other.Lib);
            return c != 0 ? c : Id.CompareTo(other.Id);
        }
    }
}
