/*
 * Loops a smoke sprite: a MoveTo3D component moves it from the panel's begin pose to its end pose,
 * and each finished move snaps it back and starts again. The alpha of the smoke image is set to
 * zero when a move starts and rises a little every frame, so each pass fades in. The mover is
 * created in StartInherit and destroyed in DestroyInherit, with its three handlers attached and
 * detached in matching pairs.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Games.MashaBerries.Core;
using Games.MashaBerries.UI;

namespace Games.MashaBerries.GameEngine.Managers.SmokeManager
{
	public class SmokeManager : ManagerBase
	{
		private Games.MashaBerries.UI.PanelSmoke panelSmoke;
		private Games.MashaBerries.Core.MoveTo3D moveTo3D;

		protected override void InitializeInherit(GameEngineToken token)
		{
			this.panelSmoke = GameEngine.GetInstance().GetPanel<Games.MashaBerries.UI.PanelSmoke>();
		}

		protected override void StartInherit(GameEngineToken token)
		{
			// A new mover is added on every start; DestroyInherit removes it, so only one is
			// present at a time.
			this.moveTo3D = this.panelSmoke.GetSmokeRectTransform().gameObject.AddComponent<Games.MashaBerries.Core.MoveTo3D>();

			this.moveTo3D.OnMovingStart += this.ListenerMovingStart;
			this.moveTo3D.OnMovingInterruption += this.ListenerMovingInterruption;
			this.moveTo3D.OnMovingStop += this.ListenerMovingStop;
			
			// Snaps to the begin pose before the first move, so the first run starts where every
			// restart in ListenerMovingStop starts.
			this.panelSmoke.GetSmokeRectTransform().localPosition = this.panelSmoke.GetBeginPose().localPosition;
			this.moveTo3D.MoveToStart(this.panelSmoke.GetEndPose().localPosition, 0.2f, true);
		}

		protected override void UpdateInherit(GameEngineToken token)
		{
			var oldColor = this.panelSmoke.GetSmokeImage().color;
			// Adds 0.004 per frame, so from zero the alpha reaches 1 after 250 frames; the rate
			// follows the frame rate, not elapsed time.
			this.panelSmoke.GetSmokeImage().color = new Color(oldColor.r, oldColor.g, oldColor.b, oldColor.a + 0.004f);
		}

		protected override void FixedUpdateInherit(GameEngineToken token)
		{
		}
		
		/// <summary>
		/// Unsubscribes, resets the smoke and destroys the mover before a rebuild.
		/// </summary>
		protected override void DestroyInherit(GameEngineToken token)
		{
			this.moveTo3D.OnMovingStart -= this.ListenerMovingStart;
			this.moveTo3D.OnMovingInterruption -= this.ListenerMovingInterruption;
			this.moveTo3D.OnMovingStop -= this.ListenerMovingStop;

			this.panelSmoke.GetSmokeRectTransform().localPosition = this.panelSmoke.GetBeginPose().localPosition;
			var oldColor = this.panelSmoke.GetSmokeImage().color;
			this.panelSmoke.GetSmokeImage().color = new Color(oldColor.r, oldColor.g, oldColor.b, 0.0f);

			UnityEngine.Object.Destroy(this.moveTo3D);
		}

		private void ListenerMovingInterruption(Games.MashaBerries.Core.MoveTo3D script)
		{
		}

		/// <summary>
		/// Clears the alpha at each move start, restarting the fade-in.
		/// </summary>
		private void ListenerMovingStart(Games.MashaBerries.Core.MoveTo3D script)
		{
			var oldColor = this.panelSmoke.GetSmokeImage().color;
			this.panelSmoke.GetSmokeImage().color = new Color(oldColor.r, oldColor.g, oldColor.b, 0.0f);
		}

		/// <summary>
		/// A finished move jumps back to the begin pose and starts the same move again, giving an
		/// endless loop.
		/// </summary>
		private void ListenerMovingStop(Games.MashaBerries.Core.MoveTo3D script)
		{
			this.panelSmoke.GetSmokeRectTransform().localPosition = this.panelSmoke.GetBeginPose().localPosition;
			this.moveTo3D.MoveToStart(this.panelSmoke.GetEndPose().localPosition, 0.2f, true);
		}
	}
}
