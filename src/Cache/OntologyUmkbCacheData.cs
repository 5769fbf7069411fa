/*
 * Holds the in-memory indexes that OntologyUmkbCacheBuilder fills: one node per lib/id pair, edges
 * by left or right vertex and level, parent-to-children sets, tools, seroids, and two reverse maps
 * from concepts and access contexts to tools. The properties return the dictionaries themselves,
 * so the builder fills them in place.
 */
namespace OntologyUmkb.Cache
{
	using System.Collections.Generic;
	using UMKBCoreAPI.Common;
	using UMKBCoreAPI.Interfaces;
	using OntologyUmkb.Common;
	using OntologyUmkb.Models.Cache;
	using OntologyUmkb.Models.Cache.Decorators;

	internal class OntologyUmkbCacheData
	{
		/// <summary>
		/// The other maps hold nodes taken from here, so one lib/id pair maps to one shared
		/// CacheBelon.
		/// </summary>
		private readonly Dictionary<ILibId, CacheBelon> allBelons;
		private readonly Dictionary<ILibId, Dictionary<ushort, HashSet<CacheBelon>>> belonWhenIdA;
		private readonly Dictionary<ILibId, Dictionary<ushort, HashSet<CacheBelon>>> belonWhenIdB;
		private readonly Dictionary<ILibId, HashSet<CacheBelon>> parentChields;
		private readonly Dictionary<ILibId, OntologyTool> ontologyTools;
		private readonly Dictionary<ILibId, Seroid> seroids;

		private readonly Dictionary<ILibId, HashSet<OntologyTool>> rightVertexConceptInOntologyTools;
		private readonly Dictionary<ILibId, HashSet<OntologyTool>> accessContextOntologyTools;

		internal Dictionary<ILibId, CacheBelon> AllBelons =>
			this.allBelons;

		internal Dictionary<ILibId, Dictionary<ushort, HashSet<CacheBelon>>> BelonWhenIdA =>
			this.belonWhenIdA;

		internal Dictionary<ILibId, Dictionary<ushort, HashSet<CacheBelon>>> BelonWhenIdB =>
			this.belonWhenIdB;

		internal Dictionary<ILibId, HashSet<CacheBelon>> ParentChields =>
			this.parentChields;

		internal Dictionary<ILibId, OntologyTool> OntologyTools =>
			this.ontologyTools;

		internal Dictionary<ILibId, Seroid> Seroids =>
			this.seroids;

		internal Dictionary<ILibId, HashSet<OntologyTool>> RightVertexConceptInOntologyTools =>
			this.rightVertexConceptInOntologyTools;

		internal Dictionary<ILibId, HashSet<OntologyTool>> AccessContextOntologyTools =>
			this.accessContextOntologyTools;

		internal OntologyUmkbCacheData()
		{
			// Every map uses Consts.ILibIdEqualityComparer, because the builder looks entries up
			// with newly built CacheBelon keys and relies on this comparer instead of reference
			// equality.
			this.allBelons =
				new Dictionary<ILibId, CacheBelon>(
					Consts.ILibIdEqualityComparer);

			this.belonWhenIdA =
				new Dictionary<ILibId, Dictionary<ushort, HashSet<CacheBelon>>>(
					Consts.ILibIdEqualityComparer);

			this.belonWhenIdB =
				new Dictionary<ILibId, Dictionary<ushort, HashSet<CacheBelon>>>(
					Consts.ILibIdEqualityComparer);
			this.parentChields =
				new Dictionary<ILibId, HashSet<CacheBelon>>(
					Consts.ILibIdEqualityComparer);

			this.rightVertexConceptInOntologyTools =
				new Dictionary<ILibId, HashSet<OntologyTool>>(
					Consts.ILibIdEqualityComparer);

			this.accessContextOntologyTools =
				new Dictionary<ILibId, HashSet<OntologyTool>>(
					Consts.ILibIdEqualityComparer);

			this.ontologyTools =
				new Dictionary<ILibId, OntologyTool>(
					Consts.ILibIdEqualityComparer);

			this.seroids =
				new Dictionary<ILibId, Seroid>(
					Consts.ILibIdEqualityComparer);
		}
	}
}
