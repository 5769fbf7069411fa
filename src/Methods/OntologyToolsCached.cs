/*
 * Answers ontology-tool queries from an in-memory cache held by an OntologyUmkbCacheManager, which
 * the first constructor creates from the API interface and the second takes from the caller. Each
 * query method rejects a null request or an empty input list with a 400 alert. Otherwise it
 * produces one result entry per input item and wraps the results with an OK alert. Items the cache
 * lacks give null entries or empty lists rather than errors, so callers can match results to
 * inputs by position or by key.
 */
using OntologyUmkb.Cache;
using OntologyUmkb.Interfaces;
using OntologyUmkb.Models.Cache.Helpers;
using OntologyUmkb.Models.External.Requests;
using OntologyUmkb.Models.External.Responses;
using System.Collections.Generic;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models;
using UMKBCoreAPI.Models.Api.Responses;

namespace OntologyUmkb.Methods
{
    public class OntologyToolsCached : IOntologyTools
    {
        readonly IUmkbApiInterface _umkbApiInterface;
        readonly OntologyUmkbCacheManager _cacheManager;

        public OntologyToolsCached(IUmkbApiInterface umkbApiInterface)
        {
            _umkbApiInterface = umkbApiInterface;

            // An instance created this way gets its own cache manager, so it shares no cached data
            // with other instances.
            _cacheManager = new OntologyUmkbCacheManager(new OntologyUmkbCacheBuilder(umkbApiInterface));
        }

        /// <summary>
        /// Lets several instances share one cache manager instead of each creating its own.
        /// </summary>
        public OntologyToolsCached(IUmkbApiInterface umkbApiInterface, OntologyUmkbCacheManager cacheManager)
        {
            _umkbApiInterface = umkbApiInterface;
            _cacheManager = cacheManager;
        }

        public ResponseOntologyTools GetOntologyToolsById(RequestOntologyToolsById request)
        {
            if (request == null)
            {
                return new ResponseOntologyTools()
                {
                    Alert = Alert.GetCode400("Неправильный, некорректный запрос", false)
                };
            }
            // An empty id list is rejected the same way as a null request, not answered with an
            // empty success.
            if (request.OntologyToolIds == null || request.OntologyToolIds.Count == 0)
            {
                return new ResponseOntologyTools()
                {
                    Alert = Alert.GetCode400("Неправильный, некорректный запрос", false)
                };
            }

            var list = new List<Models.External.OntologyTools.OntologyTool>();

            foreach (var id in request.OntologyToolIds)
            {
                // Ids are plain numbers within the ontology-tools library, so each is paired with
                // Lib_OntologyTools to form the cache key.
                if (_cacheManager.CacheData.OntologyTools.TryGetValue(new UmkbId(Common.Consts.Lib_OntologyTools, id), out var ontologyTool))
                {
                    list.Add(OntologyToolsHelpers.ConvertToOntologyTool(ontologyTool));
                }
                else
                {
                    // The null keeps the result aligned with the request, so entry i answers
                    // OntologyToolIds[i]; e.g. ids [5, 9] with only 9 cached give [null, tool 9].
                    list.Add(null);
                }
            }

            return new ResponseOntologyTools()
            {
                Alert = Alert.GetOk("Успешный запрос."),
                Result = list
            };
        }

        /// <summary>
        /// Works like GetOntologyToolsById, except that the caller passes full library identifiers,
        /// which are used as cache keys as given rather than being paired with Lib_OntologyTools.
        /// </summary>
        public ResponseOntologyTools GetOntologyToolsByLibId(RequestOntologyToolsByLibId request)
        {
            if (request == null)
            {
                return new ResponseOntologyTools()
                {
                    Alert = Alert.GetCode400("Неправильный, некорректный запрос", false)
                };
            }
            if (request.OntologyToolLibIds == null || request.OntologyToolLibIds.Count == 0)
            {
                return new ResponseOntologyTools()
                {
                    Alert = Alert.GetCode400("Неправильный, некорректный запрос", false)
                };
            }

            var list = new List<Models.External.OntologyTools.OntologyTool>();

            foreach (var libId in request.OntologyToolLibIds)
            {
                if (_cacheManager.CacheData.OntologyTools.TryGetValue(libId, out var ontologyTool))
                {
                    list.Add(OntologyToolsHelpers.ConvertToOntologyTool(ontologyTool));
                }
                else
                {
                    // The null keeps result positions aligned with OntologyToolLibIds.
                    list.Add(null);
                }
            }

            return new ResponseOntologyTools()
            {
                Alert = Alert.GetOk("Успешный запрос."),
                Result = list
            };
        }

        /// <summary>
        /// For each requested library/level pair, lists the belons of the ontology tools in that
        /// library's seroid container whose source-side serons include the level. Which side counts
        /// as the source comes from the Direction that FillSemanticDirectionDataByEdgeType set on
        /// each tool.
        /// </summary>
        public ResponseOntologyToolsByConcept GetOntologyToolsByConcept(RequestOntologyToolsByConcept request)
        {
            if (request == null)
            {
                return new ResponseOntologyToolsByConcept()
                {
                    Alert = Alert.GetCode400("Неправильный, некорректный запрос", false)
                };
            }
            if (request.LibLevels == null || request.LibLevels.Count == 0)
            {
                return new ResponseOntologyToolsByConcept()
                {
                    Alert = Alert.GetCode400("Неправильный, некорректный запрос", false)
                };
            }

            // Keyed with LibLevel's own equality; a request that repeats an equal LibLevel makes
            // Add throw.
            var result = new Dictionary<Models.External.Shared.LibLevel, List<ILibId>>();
            foreach (var libLevel in request.LibLevels)
            {
                var list = new List<ILibId>();
                // The list is registered before the lookup, so every requested pair appears in the
                // result, empty when its library has no container.
                result.Add(libLevel, list);
                // Seroid containers are keyed by the library id inside Lib_Libs; the level is
                // matched later, inside each tool.
                if (_cacheManager.CacheData.Seroids.TryGetValue(new UmkbId(Common.Consts.Lib_Libs, libLevel.Lib), out var container))
                {
                    // Level ids belong to the Lib_Levels library; this key is tested against each
                    // tool's seron sets.
                    UmkbId levelId = new UmkbId(Common.Consts.Lib_Levels, libLevel.Level);
                    foreach (var ontologyTool in container.OntologyTools)
                    {
                        switch (ontologyTool.Direction)
                        {
                            case Models.Enums.EdgeDirection.BaseToCrucial:
                            // BothDirection has its FromSerons built from the same left-vertex
                            // edges as BaseToCrucial, so it takes the same test.
                            case Models.Enums.EdgeDirection.BothDirection:
                                if (ontologyTool.FromSerons.TryGetValue(levelId, out _))
                                {
                                    list.Add(ontologyTool.Belon);
                                }
                                break;
                            case Models.Enums.EdgeDirection.CrucialToBase:
                                // CrucialToBase swaps the sets when the direction is computed, so
                                // ToSerons here is built from LeftVertexEdges. In each of the
                                // three directions the level is therefore tested against the
                                // active left-vertex serons.
                                if (ontologyTool.ToSerons.TryGetValue(levelId, out _))
                                {
                                    list.Add(ontologyTool.Belon);
                                }
                                break;
                        }
                    }
                }
            }

            return new ResponseOntologyToolsByConcept()
            {
                Alert = Alert.GetOk("Успешный запрос."),
                Result = result
            };
        }

        /// <summary>
        /// Lists, for each access context id, the belons of the tools the cache has indexed under
        /// that context.
        /// </summary>
        public ResponseOntologyToolsByContext GetOntologyToolsByContext(RequestOntologyToolsByContext request)
        {
            if (request == null)
            {
                return new ResponseOntologyToolsByContext()
                {
                    Alert = Alert.GetCode400("Неправильный, некорректный запрос", false)
                };
            }
            if (request.Contexts == null || request.Contexts.Count == 0)
            {
                return new ResponseOntologyToolsByContext()
                {
                    Alert = Alert.GetCode400("Неправильный, некорректный запрос", false)
                };
            }

            // Uses the shared ILibId comparer so that equal identifiers held in different
            // instances hit the same key; a context repeated in the request makes Add throw.
            var result = new Dictionary<ILibId, List<ILibId>>(Common.Consts.ILibIdEqualityComparer);

            foreach (var context in request.Contexts)
            {
                var list = new List<ILibId>();
                result.Add(context, list);
                // A context unknown to the cache keeps its empty list.
                if (_cacheManager.CacheData.AccessContextOntologyTools.TryGetValue(context, out var container))
                {
                    foreach (var ontologyTool in container)
                    {
                        list.Add(ontologyTool.Belon);
                    }
                }
            }

            return new ResponseOntologyToolsByContext()
            {
                Alert = Alert.GetOk("Успешный запрос."),
                Result = result
            };
        }

        /// <summary>
        /// For each concept and A/B/C/D type, finds the ontology tools whose value association of
        /// that type points at the concept. It walks the belons at Level_ValueABCD found for the
        /// concept. It keeps those whose parent is bound to the matching Field_Value field and
        /// whose IdA is a cached tool in Lib_OntologyTools.
        /// </summary>
        public ResponseOntologyToolsByVariationValueABCD GetOntologyToolsByVariationValueABCD(RequestOntologyToolsByVariationValueABCD request)
        {
            if (request == null)
            {
                return new ResponseOntologyToolsByVariationValueABCD()
                {
                    Alert = Alert.GetCode400("Неправильный, некорректный запрос", false)
                };
            }
            if (request.ConceptTypeVariations == null || request.ConceptTypeVariations.Count == 0)
            {
                return new ResponseOntologyToolsByVariationValueABCD()
                {
                    Alert = Alert.GetCode400("Неправильный, некорректный запрос", false)
                };
            }

            // A concept/type pair repeated in the request makes Add throw, as with the other keyed
            // results.
            var result = new Dictionary<Models.External.Shared.ConceptABCDTypeVariation, List<ILibId>>();

            foreach (var concept in request.ConceptTypeVariations)
            {
                var list = new List<ILibId>();
                result.Add(concept, list);

                // Both lookups must succeed; otherwise the concept keeps its empty list.
                if (_cacheManager.CacheData.BelonWhenIdB.TryGetValue(concept.Concept, out var idB) &&//Получили массив со связками И данные того что искали есть
                    idB.TryGetValue(Common.Consts.Level_ValueABCD, out var valueABCDCollection))//Получили коллекцию с нужным уровнем
                {
                    // The four cases differ only in the field compared with the parent's IdB.Id: A
                    // uses Field_ValueA, B Field_ValueB, C Field_ValueC and D Field_ValueD. Any
                    // other Type adds nothing.
                    switch (concept.Type)
                    {
                        case Models.Enums.ValueABCDType.A:
                            foreach (var belon in valueABCDCollection)//Перебираем коллекцию с уровнем
                            {
                                // The conditions run left to right and stop at the first failure,
                                // so AllBelons is queried only for a non-null Parent and the tool
                                // cache only for ids in Lib_OntologyTools.
                                if (belon.Parent != null && _cacheManager.CacheData.AllBelons.TryGetValue(belon.Parent, out var parentBelon) &&//Если родитель существует, берем его данные
                                    parentBelon.IdB.Id == Common.Consts.Field_ValueA && //И смотрим что родитель имеет нужную связку с полем А
                                    belon.IdA.Lib == Common.Consts.Lib_OntologyTools && //И ассоциация принадлежит либе инструментов онтологий
                                    _cacheManager.CacheData.OntologyTools.TryGetValue(belon.IdA, out var ontologyToolCache))//И мы берем данные из кеша (проверяем есть ли ассоциация в нашем кэше)
                                {
                                    // The cached tool's own Belon is added, not the association
                                    // being iterated; two matching associations to the same tool
                                    // add it twice.
                                    list.Add(ontologyToolCache.Belon);
                                }
                            }
                            break;
                        case Models.Enums.ValueABCDType.B:
                            foreach (var belon in valueABCDCollection)
                            {
                                if (belon.Parent != null && _cacheManager.CacheData.AllBelons.TryGetValue(belon.Parent, out var parentBelon) &&
                                    parentBelon.IdB.Id == Common.Consts.Field_ValueB &&
                                    belon.IdA.Lib == Common.Consts.Lib_OntologyTools &&
                                    _cacheManager.CacheData.OntologyTools.TryGetValue(belon.IdA, out var ontologyToolCache))
                                {
                                    list.Add(ontologyToolCache.Belon);
                                }
                            }
                            break;
                        case Models.Enums.ValueABCDType.C:
                            foreach (var belon in valueABCDCollection)
                            {
                                if (belon.Parent != null && _cacheManager.CacheData.AllBelons.TryGetValue(belon.Parent, out var parentBelon) &&
                                    parentBelon.IdB.Id == Common.Consts.Field_ValueC &&
                                    belon.IdA.Lib == Common.Consts.Lib_OntologyTools &&
                                    _cacheManager.CacheData.OntologyTools.TryGetValue(belon.IdA, out var ontologyToolCache))
                                {
                                    list.Add(ontologyToolCache.Belon);
                                }
                            }
                            break;
                        case Models.Enums.ValueABCDType.D:
                            foreach (var belon in valueABCDCollection)
                            {
                                if (belon.Parent != null && _cacheManager.CacheData.AllBelons.TryGetValue(belon.Parent, out var parentBelon) &&
                                    parentBelon.IdB.Id == Common.Consts.Field_ValueD &&
                                    belon.IdA.Lib == Common.Consts.Lib_OntologyTools &&
                                    _cacheManager.CacheData.OntologyTools.TryGetValue(belon.IdA, out var ontologyToolCache))
                                {
                                    list.Add(ontologyToolCache.Belon);
                                }
                            }
                            break;
                    }
                }
            }

            return new ResponseOntologyToolsByVariationValueABCD()
            {
                Alert = Alert.GetOk("Успешный запрос."),
                Result = result
            };
        }
    }
}
