using UnityEngine;

namespace Ferr
{
	/// <summary>
	/// A simple interface implemented by all Ferr2D objects that
	/// create runtime meshes. This is used by the range of 
	/// Ferr2D save-options to allow for runtime meshes to be saved
	/// or loaded.
	/// </summary>
	public interface IProceduralMesh
	{
		/// <summary>
		/// MeshData and MeshFilter expose the generated mesh, so the save options can store it or
		/// load it back.
		/// </summary>
		Mesh MeshData {get;}
		MeshFilter MeshFilter {get;}

		/// <summary>
		/// Called to build the mesh.
		/// Meshes generally cache themselves until Build() is explicitly
		/// called.
		///   aFullBuild: Mostly implementation specific, but should usually
		/// cause a full rebuild of the mesh data. Some Meshes have a more
		/// simpler and faster build process if you aren't changing any
		/// values that factor into the mesh.
		/// </summary>
		/// <param name="aFullBuild"></param>
		void Build(bool aFullBuild);
	}
}
