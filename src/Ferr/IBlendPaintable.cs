using UnityEngine;

namespace Ferr
{
	/// <summary>
	/// This allows scripts to hook into the Terrain painting system if your sub-script wishes
	/// to interact with painting events. Using this interface you can also force Painting
	/// to follow a different direction you specify.
	/// </summary>
	public interface IBlendPaintable
	{
		/// <summary>
		/// When true, the implementer's own direction replaces the default painting direction.
		/// </summary>
		bool OverridePainting {get;}

		void OnPaint(Vector3 aBrushPoint, float aBrushSize, float aBrushStrength, Color aColor);
		bool OnSetPaintObject();
		/// <summary>
		/// OnBeginPaint and OnEndPaint bracket one painting session.
		/// </summary>
		void OnBeginPaint();
		void OnEndPaint();
	}
}
