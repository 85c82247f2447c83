/*
 * Each physics step, narrows a cell's widget and shifts it vertically according to how far the
 * cell sits from the clip centre of its parent panel. This gives a cover-flow look.
 */
using UnityEngine;
using System;

namespace Game.GUI
{
	class CoverFlowUnit : MonoBehaviour
	{
		public float EXT_CellWidth = 100;
		public float EXT_CellHeight = 100;



		private Transform 		m_transform 					= null;						
		private UIPanel 		m_panel 						= null;						
		private UIWidget 		m_widget 						= null;						
	
		private float 			m_downScale 					= 0.35f;					
		private float 			m_dist 							= 0;						
		private Vector2 		m_position 						= new Vector2(0, 0);		
		private BoxCollider 	m_boxCollider 					= null;						
		// Use this for initialization
		void Start () {
			m_transform 			= transform;		
			m_panel 				= NGUITools.FindInParents<UIPanel>(gameObject);		
			m_widget 				= GetComponent<UIWidget>();		
			m_boxCollider 			= GetComponent<BoxCollider>();		
		}
		
		// Update is called once per frame
		void FixedUpdate () 
		{
			m_position.x 			= m_transform.localPosition.x - m_panel.clipOffset.x;		
	
			// The horizontal distance from the panel centre is capped at one cell width.
			m_dist 					= Mathf.Clamp(Mathf.Abs(m_position.x), 0, EXT_CellWidth);		
 
			// For example, with width 100, distance 40 and scale 0.35, the width is (100 - 14) /
			// 100 * 100 = 86.
			m_widget.width 			= System.Convert.ToInt32((EXT_CellWidth - m_dist * m_downScale) / EXT_CellWidth * EXT_CellWidth);
	
		float fDiff 				= Mathf.Abs(m_position.x) - EXT_CellWidth;       // remove scroll width.
		// This uses the unclamped distance. At x = 40, fDiff is -60 and fScaling is -0.21, so the
		// widget's local y becomes -18.9.
		float fScaling              = 1.0f - (EXT_CellWidth - fDiff * m_downScale) / EXT_CellWidth;

		m_widget.transform.localPosition = new Vector2(m_widget.transform.localPosition.x, 90*fScaling);
		}
	}
}
