namespace ZalriLio.SharedSSMS
{
	/// <summary>
	/// Represents how the a query window tab name will be generated.
	/// </summary>
	public enum NameGenerationStrategy
	{
		/// <summary>
		/// To suppress the renaming of a new tab to an SSMS convention.
		/// </summary>
		/// <remarks>Use this for programmatically produced new query windows.</remarks>
		SuppressSsms,

		/// <summary>
		/// To rename a new untitled tab to SSMS' standard Query32.sql etc
		/// </summary>
		/// <remarks>
		/// Use this for user executed commands that create new query windows (e.g. "Add to source control"). Note that the
		/// naming will be different to a manually created new query window (Query33.sql vs Query32.sql).
		/// </remarks>
		DeferToSsms,

		/// <summary>
		/// Use this overload with caution, as it will overwrite any name.
		/// </summary>
		Provided
	}
}
