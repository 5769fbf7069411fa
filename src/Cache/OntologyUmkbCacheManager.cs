/*
 * Builds the cache in the constructor and again on each RebuildCache call, publishing new data
 * only after filling completes, so a rebuild that throws leaves the previous data in place.
 */
namespace OntologyUmkb.Cache
{
	public class OntologyUmkbCacheManager
	{
		private readonly OntologyUmkbCacheBuilder _cacheBuilder;
		internal OntologyUmkbCacheData CacheData { get; private set; }
		public OntologyUmkbCacheManager(
			OntologyUmkbCacheBuilder cacheBuilder)
		{
			_cacheBuilder = cacheBuilder;
			RebuildCache();
		}

		public void RebuildCache()
        {
			var cacheData = new OntologyUmkbCacheData();
			_cacheBuilder.FillCacheData(cacheData);
			this.CacheData = cacheData;
		}
	}
}
