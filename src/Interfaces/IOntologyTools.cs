namespace OntologyUmkb.Interfaces
{
	using OntologyUmkb.Models.External.Requests;
	using OntologyUmkb.Models.External.Responses;

	/// <summary>
	/// Интерфейс получения онтологических средств.
	/// </summary>
	public interface IOntologyTools
	{
		/// <summary>
		/// GetOntologyToolsById.
		/// </summary>
		/// <param name="request">Запрос.</param>
		/// <returns>Возвращает ответ.</returns>
		public ResponseOntologyTools GetOntologyToolsById(
			RequestOntologyToolsById request);

		/// <summary>
		/// GetOntologyToolsByLibId.
		/// </summary>
		/// <param name="request">Запрос.</param>
		/// <returns>Возвращает ответ.</returns>
		public ResponseOntologyTools GetOntologyToolsByLibId(
			RequestOntologyToolsByLibId request);

		/// <summary>
		/// GetOntologyToolsByConceptIds.
		/// </summary>
		/// <param name="request">Запрос.</param>
		/// <returns>Возвращает ответ.</returns>
		public ResponseOntologyToolsByConcept
			GetOntologyToolsByConcept(
				RequestOntologyToolsByConcept request);

		/// <summary>
		/// GetOntologyToolsByContextIds.
		/// </summary>
		/// <param name="request">Запрос.</param>
		/// <returns>Возвращает ответ.</returns>
		public ResponseOntologyToolsByContext
			GetOntologyToolsByContext(
				RequestOntologyToolsByContext request);

		/// <summary>
		/// GetOntologyToolsByVariationValueABCD.
		/// </summary>
		/// <param name="request">Запрос.</param>
		/// <returns>Возвращает ответ.</returns>
		public ResponseOntologyToolsByVariationValueABCD
			GetOntologyToolsByVariationValueABCD(
				RequestOntologyToolsByVariationValueABCD request);
	}
}
