using System;

namespace ZenvoTia.GUI
{
	/// <summary>
	/// Represents a key frame in a key frame track. The native key frame
	/// is reference counted and released when this object is disposed.
	/// </summary>
	public class KeyFrameClass : IDisposable, IComparable
	{
		/// <summary>
		/// The most common interpolation methods for key frames.
		/// </summary>
		public enum InterpolationType
		{
			/// <summary>
			/// No interpolation, instant change to value at this time.
			/// </summary>
			Cut = 2,
			/// <summary>
			/// Simple interpolation.
			/// </summary>
			Linear = 1,
			/// <summary>
			/// Smoothed interpolation.
			/// </summary>
			Smooth = 0
		}

		/// <summary>
		/// Wraps a native key frame and takes a reference to it.
		/// </summary>
		/// <param name="key_frame">An initialised, valid GUIKeyFrameClass.</param>
		public unsafe KeyFrameClass(GUIKeyFrameClass* key_frame)
		{
			this.KeyFrame = key_frame;
            // Balanced by the single Release in ActualDispose.
            RefCounting.AddReference((RefCountClass*)this.KeyFrame);
		}

		/// <summary>
		/// Called by the GC only, not for users - use Dispose() instead.
		/// </summary>
		~KeyFrameClass()
		{
			this.ActualDispose();
		}

		/// <summary>
		/// Gets the time value of the key frame.
		/// </summary>
		public unsafe float Time
		{
			get
			{
				return this.KeyFrame->Time;
			}
		}

		public unsafe InterpolationType Interpolation
		{
			get { return (InterpolationType)this.KeyFrame->Interpolation; }
			set { this.KeyFrame->Interpolation = (int)value; }
		}

		/// <summary>
		/// A property that takes whole values (render mode, hidden) can only cut.
		/// </summary>
		public unsafe InterpolationType[] SupportedInterpolations
		{
			get
			{
				if (this.KeyFrame->Application == (int)GUIAnimationApplicationType.RENDER_MODE || this.KeyFrame->Application == (int)GUIAnimationApplicationType.HIDDEN)
				{
					return new InterpolationType[] { InterpolationType.Cut };
				}
				return new InterpolationType[] { InterpolationType.Smooth, InterpolationType.Linear, InterpolationType.Cut };
			}
		}

		/// <summary>
		/// Internal use only, do not call.
		/// </summary>
		public virtual unsafe int CompareTo(Object other)
		{
			KeyFrameClass kother = other as KeyFrameClass;
			if (kother == null)
			{
				throw new ArgumentException("object is not a ZenvoTia.GUI.KeyFrameClass");
			}
			// Orders frames by native address, in units of whole frames: if a frame were 16 bytes,
			// frames 48 bytes apart would compare as 3.
			return (int)(((long) this.KeyFrame - (long) kother.KeyFrame) / sizeof(GUIKeyFrameClass));
		}

		private unsafe void ActualDispose()
		{
			if (this.KeyFrame != null)
			{
                RefCounting.Release((RefCountClass*)this.KeyFrame);
				// Clearing the pointer makes later Dispose calls and the finalizer skip the
				// release, so the reference is dropped only once.
				this.KeyFrame = null;
			}
		}

        protected virtual unsafe void Dispose(bool disposing)
        {
            ActualDispose();
        }
        /// <summary>
        /// Frees resources held by this object, effectively deleting it.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The reference is already released, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

		protected unsafe GUIKeyFrameClass* KeyFrame;
	}
}
