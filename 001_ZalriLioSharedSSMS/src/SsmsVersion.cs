namespace ZalriLio.SharedSSMS
{
	/// <summary>
	/// The order of these values matters if they are ever compared or stored as numbers; add new
	/// values at the end.
	/// </summary>
	public enum SsmsVersion
	{
		/// <summary>
		/// SSMS 2005 Retail Release
		/// </summary>
		Ssms2005rtm,

		/// <summary>
		/// SSMS 2005 SP2
		/// </summary>
		Ssms2005sp2,

		/// <summary>
		/// SSMS 2008 (Retail Release, SP1)
		/// </summary>
		Ssms2008,

		/// <summary>
		/// SSMS 2008 R2 (Retail Release)
		/// </summary>
		Ssms2008r2,

		/// <summary>
		/// SSMS Express 2005
		/// </summary>
		Ssms2005express,

		/// <summary>
		/// SSMS Express 2005 SP1 (LOLZ)
		/// </summary>
		Ssms2005expresssp1,

		/// <summary>
		/// SSMS 2011 (Denali)
		/// </summary>
		Ssms2011,

		/// <summary>
		/// SSMS 2014
		/// </summary>
		Ssms2014,
	}
}
