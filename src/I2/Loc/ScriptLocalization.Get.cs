/*
 * Provides the single Get call that every generated property routes through, plus a few top-level
 * term accessors.
 */
using UnityEngine;

namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
		/// <summary>
		/// Forwards every argument unchanged to LocalizationManager.GetTranslation. The defaults
		/// here apply to all the property getters, which pass only the term.
		/// </summary>
		public static string Get(string Term, bool FixForRTL=true, int maxLineLengthForRTL=0, bool ignoreRTLnumbers=true, bool applyParameters=false, GameObject localParametersRoot=null, string overrideLanguage=null)
		{
			return LocalizationManager.GetTranslation (Term, FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters, localParametersRoot, overrideLanguage);
		}
		
		public static string Key { get { return Get ("Key"); }}
		/// <summary>
		/// The term contains a space, while the property name uses an underscore, so the two do not
		/// match character for character.
		/// </summary>
		public static string font2_SDF2 { get { return Get ("font2 SDF2"); } } 
		public static string font2_SDF3 { get { return Get ("font2 SDF3"); } } 
	}
}
