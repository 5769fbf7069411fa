/*
 * Loads ontology tools and their graph edges from the UMKB API into an OntologyUmkbCacheData in
 * three passes that must run in order. The first pass lists the tool records and creates one
 * OntologyTool per record. The second sends the ids of those tools to GetSemantic and indexes each
 * returned node and edge, attaching edges whose left vertex is a loaded tool to that tool
 * according to the edge's level. The third lets each tool build its own data from what was
 * attached. Nodes are shared through AllBelons, so a record reached by several paths is updated in
 * one place.
 */
namespace OntologyUmkb.Cache
{
	using System;
	using System.Collections.Generic;
	using UMKBCoreAPI.Common;
	using UMKBCoreAPI.Interfaces;
	using UMKBCoreAPI.Models.Api.Requests.Umkb;
	using UMKBCoreAPI.Models.Api.Responses.Umkb;
	using OntologyUmkb.Common;
	using OntologyUmkb.Models.Cache;
	using OntologyUmkb.Models.Cache.Decorators;
	using OntologyUmkb.Models.Enums;

	public class OntologyUmkbCacheBuilder
	{
		private readonly IUmkbApiInterface _umkbApiInterface;

		public OntologyUmkbCacheBuilder(
			IUmkbApiInterface umkbApiInterface)
		{
			this._umkbApiInterface = umkbApiInterface;
		}

		/// <summary>
		/// Order matters: the semantic query is built from the tools already in OntologyTools, and
		/// each tool's final step runs only after the second pass has attached its edges.
		/// </summary>
		internal void FillCacheData(
			OntologyUmkbCacheData cacheData)
		{
			this.FillOntologyTools(cacheData);
			this.FillOntologyToolInstruments(cacheData);
			this.FillOntologyToolDatas(cacheData);
		}

		private void FillOntologyTools(
			OntologyUmkbCacheData cacheData)
		{
			var response = this._umkbApiInterface.Umkb.GetBelList(
				new RequestGetBelList()
				{
					Lib = Consts.Lib_OntologyTools,
				});

			if (response.Alert == null)
			{
				throw new Exception();
			}

			// A missing Alert counts as failure, and the response is accepted when either Code is
			// "200" or Level is "success"; it throws only when both differ.
			if (response.Alert.Code != "200"
				&& response.Alert.Level != "success")
			{
				throw new Exception();
			}

			foreach (var belon in response.Result)
			{
				var cacheBelon = new CacheBelon(belon.Lib, belon.Id);

				// Lookup-or-add against AllBelons, so each lib/id pair has one dictionary entry;
				// the record's fields are then written onto the node.
				if (!CollectionCommon.TryGetValue<ILibId, CacheBelon>(cacheData.AllBelons, cacheBelon, ref cacheBelon))
				{
					cacheData.AllBelons.Add(cacheBelon, cacheBelon);
				}

				cacheBelon.Level = (ushort)belon.Level;
				cacheBelon.Sort = belon.Sort;
				cacheBelon.ValueA = belon.ValueA;
				cacheBelon.ValueB = belon.ValueB;
				cacheBelon.ValueC = belon.ValueC;
				cacheBelon.ValueD = belon.ValueD;

				// Dictionary.Add throws if the list returns the same lib and id twice.
				cacheData.OntologyTools.Add(cacheBelon, new OntologyTool(cacheBelon));

				// Here ParentId is a plain id in the record's own lib, and null or 0 means no
				// parent. The child is only added to the parent's set in ParentChields; its Parent
				// property is not set in this pass.
				if (belon.ParentId.HasValue && belon.ParentId.Value > 0)
				{
					var parentBelon = new CacheBelon(belon.Lib, belon.ParentId.Value);

					if (!CollectionCommon.TryGetValue<ILibId, CacheBelon>(cacheData.AllBelons, parentBelon, ref parentBelon))
					{
						cacheData.AllBelons.Add(parentBelon, parentBelon);
					}

					if (!cacheData.ParentChields.TryGetValue(parentBelon, out var parentChields))
					{
						cacheData.ParentChields.Add(parentBelon, parentChields = new HashSet<CacheBelon>());
					}

					parentChields.Add(cacheBelon);
				}
			}
		}

		private void FillOntologyToolInstruments(
			OntologyUmkbCacheData cacheData)
		{
			// Each tool key is packed by Converters.GetLongID into one long id and sent as text,
			// so the query is rooted at the loaded tools.
			var libIdsStr = new List<string>();
			foreach (var ontologyTool in cacheData.OntologyTools)
			{
				libIdsStr.Add(Converters.GetLongID(
					ontologyTool
					.Key
					.Lib, ontologyTool.Key.Id)
					.ToString());
			}

			var responseDirectGraph = this._umkbApiInterface.Umkb.GetSemantic(
				new RequestGetSemantic()
				{
					Lib = new List<ushort>()
					{
						Consts.Lib_OntologyTools,
						Consts.Lib_OntoLink,
						Consts.Lib_Libs,
						Consts.Lib_Levels,
					},
					Level = new List<ushort>() 
					{
						Consts.Level_AccessContext,
						Consts.Level_BaseSeroid,
						Consts.Level_CrucialSeroid,
						Consts.Level_Beloid,
					    Consts.Level_EdgeType,
						Consts.Level_LeftVertex,
						Consts.Level_RightVertex,
						Consts.Level_ValueABCD
					},
					LibId = libIdsStr,
					Deep = 1,
					Binarization = 0,
					Route = 0
				});

			if (responseDirectGraph.Alert == null)
			{
				throw new Exception();
			}

			if (responseDirectGraph.Alert.Code != "200"
				&& responseDirectGraph.Alert.Level != "success")
			{
				throw new Exception();
			}

			// Variation edges are kept here and resolved after the loop, because resolving one
			// reads the parent edge's IdB, which is set only once the parent's own graph entry has
			// been processed.
			var variations = new Dictionary<CacheBelon, (CacheBelon ParentBelon, OntologyTool OntologyTool)>();
			foreach (var plex in responseDirectGraph.Graph)
			{
				// Graph ids are packed lib/id pairs that GetPairID splits. A null Sort is stored
				// as 0.
				Converters.GetPairID(plex.Id, out var lib, out var id);
				var cacheBelon = new CacheBelon(lib, id);

				if (!CollectionCommon.TryGetValue<ILibId, CacheBelon>(cacheData.AllBelons, cacheBelon, ref cacheBelon))
				{
					cacheData.AllBelons.Add(cacheBelon, cacheBelon);
				}

				cacheBelon.Level = plex.Level;
				cacheBelon.Sort = plex.Sort ?? 0;
				cacheBelon.ValueA = plex.ValueA;
				cacheBelon.ValueB = plex.ValueB;
				cacheBelon.ValueC = plex.ValueC;
				cacheBelon.ValueD = plex.ValueD;

				CacheBelon parentBelon = null;

				// Unlike the first pass, ParentId is a packed id that may point into another lib,
				// and the node's Parent link is set as well as the parent's child set.
				if (plex.ParentId.HasValue && plex.ParentId.Value > 0)
				{
					Converters.GetPairID(plex.ParentId.Value, out var parentLib, out var parentId);
					parentBelon = new CacheBelon(parentLib, parentId);

					if (!CollectionCommon.TryGetValue<ILibId, CacheBelon>(cacheData.AllBelons, parentBelon, ref parentBelon))
					{
						cacheData.AllBelons.Add(parentBelon, parentBelon);
					}

					if (!cacheData.ParentChields.TryGetValue(parentBelon, out var parentChields))
					{
						cacheData.ParentChields.Add(parentBelon, parentChields = new HashSet<CacheBelon>());
					}

					cacheBelon.Parent = parentBelon;
					parentChields.Add(cacheBelon);
				}

				// Types 0 and 2 carry a left vertex IdA and a right vertex IdB; entries of other
				// types are stored only as nodes.
				if (plex.Type == 0
					|| plex.Type == 2)
				{
					Converters.GetPairID(plex.IdA, out var leftLib, out var leftId);
					Converters.GetPairID(plex.IdB, out var rightLib, out var rightId);

					var leftBelon = new CacheBelon(leftLib, leftId);
					leftBelon.Level = plex.LevelA;
					var rightBelon = new CacheBelon(rightLib, rightId);
					rightBelon.Level = plex.LevelB;

					if (!CollectionCommon.TryGetValue<ILibId, CacheBelon>(cacheData.AllBelons, leftBelon, ref leftBelon))
					{
						cacheData.AllBelons.Add(leftBelon, leftBelon);
					}

					// Edges are indexed by vertex and then by edge level. For example, an edge at
					// level L from tool T to concept X lands in BelonWhenIdA[T][L] and
					// BelonWhenIdB[X][L].
					if (!cacheData.BelonWhenIdA.TryGetValue(leftBelon, out var idAS))
					{
						cacheData.BelonWhenIdA.Add(leftBelon, idAS = new Dictionary<ushort, HashSet<CacheBelon>>());
					}

					if (!idAS.TryGetValue(plex.Level, out var idALevelLinks))
					{
						idAS.Add(plex.Level, idALevelLinks = new HashSet<CacheBelon>());
					}

					idALevelLinks.Add(cacheBelon);
					if (!CollectionCommon.TryGetValue<ILibId, CacheBelon>(cacheData.AllBelons, rightBelon, ref rightBelon))
					{
						cacheData.AllBelons.Add(rightBelon, rightBelon);
					}

					if (!cacheData.BelonWhenIdB.TryGetValue(rightBelon, out var idBS))
					{
						cacheData.BelonWhenIdB.Add(rightBelon, idBS = new Dictionary<ushort, HashSet<CacheBelon>>());
					}

					if (!idBS.TryGetValue(plex.Level, out var idBLevelLinks))
					{
						idBS.Add(plex.Level, idBLevelLinks = new HashSet<CacheBelon>());
					}

					idBLevelLinks.Add(cacheBelon);
					cacheBelon.IdA = leftBelon;
					cacheBelon.IdB = rightBelon;

					// Only edges that start at a loaded tool are attached to a tool, and the
					// edge's level selects the slot.
					if (cacheData.OntologyTools.TryGetValue(leftBelon, out var ontologyTool))
					{
						switch (plex.Level)
						{
							// не используется
							case 1970:
								break;
							case 1971:
								break;
							// A Seroid is ensured for the right vertex, and the tool's Beloid is
							// overwritten, so the last such edge in the graph wins.
							case Consts.Level_Beloid:

								if (!cacheData.Seroids.TryGetValue(rightBelon, out var innerSeroid))
								{
									cacheData.Seroids.Add(rightBelon, innerSeroid = new Seroid(rightBelon));
								}

								ontologyTool.Beloid = cacheBelon;

								break;
							// Base seroids also register the tool on the Seroid. The crucial case
							// below only ensures the Seroid and does not add the tool to it.
							case Consts.Level_BaseSeroid:

								if (!cacheData.Seroids.TryGetValue(rightBelon, out innerSeroid))
								{
									cacheData.Seroids.Add(rightBelon, innerSeroid = new Seroid(rightBelon));
								}

								innerSeroid.OntologyTools.Add(ontologyTool);
								ontologyTool.BaseSeroids.Add(rightBelon, cacheBelon);

								break;
							case Consts.Level_CrucialSeroid:

								if (!cacheData.Seroids.TryGetValue(rightBelon, out innerSeroid))
								{
									cacheData.Seroids.Add(rightBelon, innerSeroid = new Seroid(rightBelon));
								}

								ontologyTool.CrucialSeroids.Add(rightBelon, cacheBelon);

								break;
							// As with Beloid, a later edge-type edge overwrites an earlier one.
							case Consts.Level_EdgeType:

								ontologyTool.EdgeTypeEdge = cacheBelon;

								break;
							case Consts.Level_LeftVertex:
								
								// Here continue moves on to the next graph entry, so for a
								// repeated right vertex the first edge is kept.
								if (ontologyTool.LeftVertexEdges.ContainsKey(rightBelon))
								{
									continue;
								}

								ontologyTool.LeftVertexEdges.Add(rightBelon, cacheBelon);

								break;
							case Consts.Level_RightVertex:

								// Right vertices in the Levels lib go to RightVertexEdges, first
								// edge kept. Any other right vertex goes to
								// RightVertexConceptEdges, first edge kept, and the tool is added
								// to the reverse map from that vertex to the tools that point at
								// it.
								if (rightBelon.Lib == Consts.Lib_Levels)
								{
									if (ontologyTool.RightVertexEdges.ContainsKey(rightBelon))
									{
										continue;
									}

									ontologyTool.RightVertexEdges.Add(rightBelon, cacheBelon);
								}
								else
								{
									if (!ontologyTool.RightVertexConceptEdges.ContainsKey(rightBelon))
									{
										ontologyTool.RightVertexConceptEdges.Add(rightBelon, cacheBelon);
									}

									if (!cacheData.RightVertexConceptInOntologyTools.TryGetValue(rightBelon, out var innerRightVertexConceptInOntologyTools))
									{
										cacheData.RightVertexConceptInOntologyTools.Add(rightBelon, innerRightVertexConceptInOntologyTools = new HashSet<OntologyTool>());
									}

									innerRightVertexConceptInOntologyTools.Add(ontologyTool);
								}
								
								break;

							case Consts.Level_ValueABCD:

								// Edges into the Fields lib set the format of one of the tool's
								// four value slots, chosen by field id, and the format always
								// comes from the edge's own ValueA. For example, an edge to
								// Field_ValueC with ValueA = 3 sets ValueC.FormatField to Percent,
								// and a null ValueA leaves the format unchanged.
								if (rightBelon.Lib == Consts.Lib_Fields)
								{
									switch (rightBelon.Id)
									{
										case Consts.Field_ValueA:
											if (cacheBelon.ValueA.HasValue)
												ontologyTool.ValueA.FormatField = (FormatField)cacheBelon.ValueA.Value;
											break;
										case Consts.Field_ValueB:
											if (cacheBelon.ValueA.HasValue)
												ontologyTool.ValueB.FormatField = (FormatField)cacheBelon.ValueA.Value;
											break;
										case Consts.Field_ValueC:
											if (cacheBelon.ValueA.HasValue)
												ontologyTool.ValueC.FormatField = (FormatField)cacheBelon.ValueA.Value;
											break;
										case Consts.Field_ValueD:
											if (cacheBelon.ValueA.HasValue)
												ontologyTool.ValueD.FormatField = (FormatField)cacheBelon.ValueA.Value;
											break;
										default:
											break;
									}
								}
								else
								{
									// Any other right vertex marks a variation, which needs a
									// parent edge; without one the entry is skipped.
									if (parentBelon == null)
									{
										continue;
									}

									variations.Add(cacheBelon, (parentBelon, ontologyTool));		
								}

								break;

							// Keeps the first edge per context on the tool and adds the tool to
							// the reverse map from context to tools.
							case Consts.Level_AccessContext:

								if (!ontologyTool.AccessContextEdges.ContainsKey(rightBelon))
								{
									ontologyTool.AccessContextEdges.Add(rightBelon, cacheBelon);
								}

								if (!cacheData.AccessContextOntologyTools.TryGetValue(rightBelon, out var innerAccessContextOntologyTools))
								{
									cacheData.AccessContextOntologyTools.Add(rightBelon, innerAccessContextOntologyTools = new HashSet<OntologyTool>());
								}

								innerAccessContextOntologyTools.Add(ontologyTool);
								break;

							default:
								break;
						}	
					}
				}
			}

			// The parent edge's right vertex Id picks the value slot, comparing only Id and not
			// Lib. The variation's ValueD and ValueB go to TrySetDefaultValue, and ValueB, the
			// edge and ValueC go to TryAddVariation. The parent must have been loaded as a type 0
			// or 2 entry so that its IdB is set.
			foreach (var variation in variations)
			{
				switch (variation.Value.ParentBelon.IdB.Id)
				{
					case Consts.Field_ValueA:
						variation.Value.OntologyTool.ValueA.TrySetDefaultValue(
							variation.Key.ValueD, 
							variation.Key.ValueB);
						variation.Value.OntologyTool.ValueA.TryAddVariation(
							variation.Key.ValueB, 
							variation.Key, 
							variation.Key.ValueC);
						break;
					case Consts.Field_ValueB:
						variation.Value.OntologyTool.ValueB.TrySetDefaultValue(
							variation.Key.ValueD,
							variation.Key.ValueB);
						variation.Value.OntologyTool.ValueB.TryAddVariation(
							variation.Key.ValueB,
							variation.Key,
							variation.Key.ValueC);
						break;
					case Consts.Field_ValueC:
						variation.Value.OntologyTool.ValueC.TrySetDefaultValue(
							variation.Key.ValueD,
							variation.Key.ValueB);
						variation.Value.OntologyTool.ValueC.TryAddVariation(
							variation.Key.ValueB,
							variation.Key,
							variation.Key.ValueC);
						break;
					case Consts.Field_ValueD:
						variation.Value.OntologyTool.ValueD.TrySetDefaultValue(
							variation.Key.ValueD,
							variation.Key.ValueB);
						variation.Value.OntologyTool.ValueD.TryAddVariation(
							variation.Key.ValueB,
							variation.Key,
							variation.Key.ValueC);
						break;
					default:
						break;
				}
			}
		}

		private void FillOntologyToolDatas(
			OntologyUmkbCacheData cacheData)
        {
			// Runs once per tool, after all edges have been attached.
			foreach (var ontologyTool in cacheData.OntologyTools)
			{
				ontologyTool.Value.FillSemanticDirectionDataByEdgeType();
			}
		}
	}
}
