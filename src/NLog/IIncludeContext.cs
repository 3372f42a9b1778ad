namespace NLog
{
	/// <summary>
	/// Used for rendering LayoutRenderer value on NLog layout with options for JSON serialization
	/// </summary>
	internal interface IIncludeContext
	{
		/// <summary>
		/// Include the context value as JSON
		/// </summary>
		bool IncludeMdc { get; set; }

		/// <summary>
		/// Include the context value as JSON
		/// </summary>
		bool IncludeNdc { get; set; }

		/// <summary>
		/// Include all context values as JSON
		/// </summary>
		bool IncludeAllProperties { get; set; }

		/// <summary>
		/// Include the context value as JSON
		/// </summary>
		bool IncludeMdlc { get; set; }

		/// <summary>
		/// Include the context value as JSON
		/// </summary>
		bool IncludeNdlc { get; set; }
	}
}
