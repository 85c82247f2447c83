/*
 * Builds a UI root object with a UIRoot scaled to the fixed game height, a panel at the given
 * depth, and a child orthographic camera that sees and takes events only from the named layers. It
 * then re-sorts the shared UICamera list by camera depth.
 */
using UnityEngine;

namespace Game.GUI
{
	public class Common
	{
	
		public static GameObject CreateRoot(string name, int depth, string layerName, params string[] cullingMasks )
		{
			int GUI_LAYER = LayerMask.NameToLayer(layerName);
			int COLLISION_MASK = 0;
			for(int i=0; i<cullingMasks.Length; ++i)
			{
				// Each named layer sets its own bit, so layers 5 and 8 give the mask 0x120. A name
				// that is not found gives -1, and 1 << -1 sets bit 31.
				COLLISION_MASK |= 1 << LayerMask.NameToLayer(cullingMasks[i]);
			}
			
			GameObject root				= new GameObject(name);
			root.layer					= GUI_LAYER;
			
			UIRoot rootComponent		= root.AddComponent<UIRoot>();
			rootComponent.fitHeight		= true;
			rootComponent.scalingStyle	= UIRoot.Scaling.ConstrainedOnMobiles;
			rootComponent.manualWidth	= Screen.width;
			rootComponent.manualHeight	= (int)Game.FixedSize.Height;
			rootComponent.maximumHeight	= (int)Game.FixedSize.Height;
			rootComponent.minimumHeight	= (int)Game.FixedSize.Height;
			
			rootComponent.gameObject.AddComponent<ViewportSync>();
			
			UIPanel panel				= root.AddComponent<UIPanel>();
			panel.depth					= depth;
			
			GameObject cam				= new GameObject("Camera");
			cam.layer					= GUI_LAYER;
			cam.transform.parent		= rootComponent.transform;
			
			UICamera ui_cam				= cam.AddComponent<UICamera>();
			ui_cam.eventReceiverMask	= COLLISION_MASK;
			
			Camera guicam				= ui_cam.GetComponent<Camera>();
			// Only depth is cleared, so this camera draws over the image from lower-depth cameras.
			guicam.clearFlags			= CameraClearFlags.Depth;
			guicam.cullingMask			= COLLISION_MASK;
			
			guicam.orthographic			= true;
			guicam.orthographicSize		= 1f;
			guicam.nearClipPlane		= -10f;
			guicam.farClipPlane			= 10f;
			guicam.depth				= depth;
			
			UICamera.list.Sort(CompareFunc);
			
			return root;
		}
		
		/// <summary>
		/// Sorts in descending order, so a camera with depth 2 comes before one with depth 0.
		/// </summary>
		private static int CompareFunc(UICamera a,UICamera b)
		{
			if(a.cachedCamera.depth < b.cachedCamera.depth) return 1;
			if(a.cachedCamera.depth > b.cachedCamera.depth) return -1;
			return 0;
		}

	}
}
