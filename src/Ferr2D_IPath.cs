using UnityEngine;

/// <summary>
/// A simple interface that allows certain scripts to know that a FPath is changed.
/// </summary>
public interface Ferr2D_IPath
{
	/// <summary>
	/// aFullRebuild asks for a full rebuild rather than a lighter update.
	/// </summary>
	void Build(bool aFullRebuild);
}
