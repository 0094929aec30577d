/*
 * Keyframed bone rotation for Spine. The frames array stores pairs of time and angle, so n keys
 * take 2n floats. Apply does nothing before the first key and holds the last angle after the final
 * key. In between, it finds the surrounding keys, eases the fraction through the base curve and
 * interpolates the short way round. The result is an offset from the bone's setup rotation,
 * blended into the current rotation by alpha.
 */
using System.Collections.Generic;

namespace Spine {
	public class RotateTimeline : CurveTimeline {
		/// <summary>
		/// Offsets from a key's time index: -2 reaches the previous key's time and +1 reaches this
		/// key's angle.
		/// </summary>
		protected const int PREV_FRAME_TIME = -2;
		protected const int FRAME_VALUE = 1;

		internal int boneIndex;
		internal float[] frames;

		public int BoneIndex { get { return boneIndex; } set { boneIndex = value; } }
		public float[] Frames { get { return frames; } set { frames = value; } }

		public RotateTimeline (int frameCount)
			: base(frameCount) {
			this.frames = new float[frameCount << 1];
		}

		/** Sets the time and value of the specified keyframe. */
		public void SetFrame (int frameIndex, float time, float angle) {
			// The key index is doubled to reach its pair, so key 3 stores its time at 6 and its
			// angle at 7.
			frameIndex <<= 1;
			frames[frameIndex] = time;
			frames[frameIndex + FRAME_VALUE] = angle;
		}

		public override void Apply (Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha) {
			float[] frames = this.frames;
			if (time < frames[0]) return;

			Bone bone = skeleton.bones[boneIndex];

			float amount;

			if (time >= frames[frames.Length - 2]) { // Time is after last frame.
				amount = bone.data.rotation + frames[frames.Length - 1] - bone.rotation;
				// Wrapping into the range -180 to 180 makes the blend turn the short way, so 350
				// becomes -10.
				while (amount > 180)
					amount -= 360;
				while (amount < -180)
					amount += 360;
				bone.rotation += amount * alpha;
				return;
			}

			// Interpolate between the previous frame and the current frame.
			int frame = Animation.binarySearch(frames, time, 2);
			float prevRotation = frames[frame - 1];
			float frameTime = frames[frame];
			// This gives (time - prevTime) / (nextTime - prevTime). For example, with keys at 1.0
			// and 2.0 and time 1.25, the result is 1 - (-0.75 / -1) = 0.25.
			float percent = 1 - (time - frameTime) / (frames[frame + PREV_FRAME_TIME] - frameTime);
			// The fraction is clamped to 0–1 and eased with the previous key's curve, so frame 4
			// uses curve 1.
			percent = GetCurvePercent((frame >> 1) - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

			amount = frames[frame + FRAME_VALUE] - prevRotation;
			while (amount > 180)
				amount -= 360;
			while (amount < -180)
				amount += 360;
			// This second wrap applies to the gap between the target rotation and the bone's
			// current rotation.
			amount = bone.data.rotation + (prevRotation + amount * percent) - bone.rotation;
			while (amount > 180)
				amount -= 360;
			while (amount < -180)
				amount += 360;
			bone.rotation += amount * alpha;
		}
	}
}
