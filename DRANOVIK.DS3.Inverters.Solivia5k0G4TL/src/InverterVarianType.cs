namespace DRANOVIK.DS3.Inverters.Solivia5k0G4TL
{
	/// <summary>
	/// The variants (InverterIdentification.Variant) this plug-in supports.
	/// </summary>
	public enum InverterVarianType
	{
		/// <summary>
		/// SOLIVIA 5.0 EU G4 TL. The code base does not give its variant number; 108 is one that
		/// no other plug-in claims.
		/// </summary>
		SOLIVIA_5_0UK = 108
	}
}
