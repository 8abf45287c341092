using System;

namespace AdColony
{

	public enum AdZoneType
	{
	    AdColonyZoneTypeInterstitial,
	    AdColonyZoneTypeBanner,
	    AdColonyZoneTypeNative
	};

	public enum AdOrientationType
	{
	    AdColonyOrientationPortrait,
	    AdColonyOrientationLandscape,
	    AdColonyOrientationAll
	};

	public enum AdsIAPEngagementType
	{
	    AdColonyIAPEngagementEndCard,
	    AdColonyIAPEngagementOverlay
	};

	/// <summary>
	/// The int values follow declaration order, so reordering changes what each stored number
	/// means.
	/// </summary>
	public enum AdMetadataGenderType // as int between 0-2: 0 (Unknown), 1 (Male), 2 (Female)
	{
		Unknown,
		Male,
		Female
	}
	    
	public enum AdMetadataMaritalStatusType // as int between 0-2: 0 (Unknown), 1 (Single), 2 (Married)
	{
		Unknown,
		Single,
		Married
	}

	/// <summary>
	/// Eight levels map to 0–7 in order, with Unknown as 0.
	/// </summary>
	public enum AdMetadataEducationLevelType // as int between 0-7: 0 (Unknown), 1 (Grade School), 2 (Some High School), 3 (High School), 4 (Some College), 5 (Associate Degree), 6 (Bachelor Degree), 7 (Graduate Degree)
	{
		Unknown,
		GradeSchool,
		SomeHighSchool,
		HighSchool,
	        SomeCollege,
		AssociateDegree,
		BachelorDegree,
		GraduateDegree
	}
}
