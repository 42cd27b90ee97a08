/*
 * Wraps native GUI components (scenes, textured quads, text blocks, lines, buttons, scene
 * references, movies, 3D models, clock and bar progress indicators, delegated renderables) as
 * managed objects with properties. Each class casts the inherited Component pointer to its own
 * native type in a Get_*_Ptr helper. It then reads or writes fields at fixed byte offsets, or
 * calls NativeFunctions for anything that needs native follow-up. Setters that change geometry end
 * with a native refit or update call, so derived quads, line points or pivots follow the new
 * values. Angles are kept natively in radians and shown in degrees. Several wrappers size
 * themselves against the owning scene's native pixel size, read through Get_Scene.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using std;
using Microsoft.VisualC;

namespace ZenvoTia
{
	namespace GUI
	{
		public unsafe partial class SceneClass : ZenvoTia.GUI.ScriptableClass
		{
			// Events
			public event EventHandler SizeChanged;

			// Fields
			protected int NextComponentIndex;

			// Constructors
			public SceneClass(GUIGenericComponentClass* component) : base(component)
			{
			}
			/// <summary>
			/// Creates a new native scene through the base constructor's factory instead of
			/// wrapping an existing pointer.
			/// </summary>
			public SceneClass() : base(GUIComponentFactory.GUIComponentCreationType.SCENE)
			{
			}

			// Accessors
			public override bool IsVisual { [return: MarshalAs(UnmanagedType.U1)] get { return true; } }
			/// <summary>
			/// Native width in pixels is an int at +520 of the scene. The pivot lives beside it at
			/// +512 and +516 as float fractions of width and height.
			/// </summary>
			public int NativeWidth
			{
				get { return *(int*)((byte*)Get_Scene_Ptr() + 520); }
				// Writing an equal value does nothing, so SizeChanged fires only on a real change.
				set
				{
					GUISceneClass* scene = Get_Scene_Ptr();
					if (value != *(int*)((byte*)scene + 520))
					{
						*(int*)((byte*)scene + 520) = value;
						// The stored fractional pivot goes to Update_Scene_Pivot before the event
						// is raised, so handlers see the scene after the pivot update.
						NativeFunctions.Update_Scene_Pivot(scene, *(float*)((byte*)scene + 512), *(float*)((byte*)scene + 516));
						raise_SizeChanged(this, new EventArgs());
					}
				}
			}
			/// <summary>
			/// Same pattern as NativeWidth, for the int at +524.
			/// </summary>
			public int NativeHeight
			{
				get { return *(int*)((byte*)Get_Scene_Ptr() + 524); }
				set
				{
					GUISceneClass* scene = Get_Scene_Ptr();
					if (value != *(int*)((byte*)scene + 524))
					{
						*(int*)((byte*)scene + 524) = value;
						NativeFunctions.Update_Scene_Pivot(scene, *(float*)((byte*)scene + 512), *(float*)((byte*)scene + 516));
						raise_SizeChanged(this, new EventArgs());
					}
				}
			}
			/// <summary>
			/// The pixel pivot is derived from the stored fractions and the current native size.
			/// Only the fractions are kept, so a later size change keeps the pivot's relative
			/// position.
			/// </summary>
			public System.Drawing.Point Pivot
			{
				get
				{
					GUISceneClass* scene = Get_Scene_Ptr();
					int height = *(int*)((byte*)scene + 524);
					int width = *(int*)((byte*)scene + 520);
					// Rounds half up. A fraction of 0.5 on width 801 gives 400.5, plus 0.5 is
					// 401.0, which truncates to 401.
					return new System.Drawing.Point(
						(int)(*(float*)((byte*)scene + 512) * (double)(float)width + 0.5),
						(int)(*(float*)((byte*)scene + 516) * (double)(float)height + 0.5));
				}
				// Converts pixels back to fractions, e.g. X 200 on width 800 stores 0.25. Unlike
				// the size setters, no pivot update or event follows.
				set
				{
					GUISceneClass* scene = Get_Scene_Ptr();
					int width = *(int*)((byte*)scene + 520);
					*(float*)((byte*)scene + 512) = (float)((double)(float)value.X / (double)(float)width);
					int height = *(int*)((byte*)scene + 524);
					*(float*)((byte*)scene + 516) = (float)((double)(float)value.Y / (double)(float)height);
				}
			}
			/// <summary>
			/// Byte flag at +556; any nonzero byte reads as true.
			/// </summary>
			public bool ShareScripts
			{
				[return: MarshalAs(UnmanagedType.U1)] get { return *((byte*)Get_Scene_Ptr() + 556) != 0; }
				[param: MarshalAs(UnmanagedType.U1)] set { *(bool*)((byte*)Get_Scene_Ptr() + 556) = value; }
			}

			// Functions
			public void Remove_Component(ZenvoTia.GUI.ComponentClass component)
			{
				// Passes the given wrapper's native component to the native scene. The wrapper
				// object itself is left as it is.
				NativeFunctions.Remove_Scene_Component((GUISceneClass*)Component, component.Get_Component());
			}

			// Protected Functions
			[SpecialName]
			protected void raise_SizeChanged(object value0, EventArgs value1)
			{
				// The delegate is copied to a local first, so a handler removed between the null
				// check and the call cannot lead to invoking null.
				EventHandler handler = SizeChanged;
				if (handler != null)
				{
					handler(value0, value1);
				}
			}

			/// <summary>
			/// Reads a list at +496 of the component: the pointer at +4 starts it and the pointer
			/// at +8 ends it. Their int* difference is the count, so ends 12 bytes apart give 3,
			/// and a null start gives 0 and no calls.
			/// </summary>
			public void Remove_Unreferenced_Scripts()
			{
				byte* scripts = (byte*)Component + 496;
				int* first = (int*)*(uint*)(scripts + 4);
				int count = (first == null) ? 0 : (int)((int*)*(uint*)(scripts + 8) - first);
				// Remove_Script runs for every index from last to first, so each removal cannot
				// shift the indices still to be visited.
				for (int index = count - 1; index >= 0; index--)
				{
					Remove_Script(index);
				}
			}

			/// <summary>
			/// Every scene accessor goes through this cast, so Component must point to a native
			/// scene for the offsets to hold.
			/// </summary>
			protected GUISceneClass* Get_Scene_Ptr()
			{
				return (GUISceneClass*)Component;
			}
		};

		/// <summary>
		/// Wraps a native textured quad. The parameterless constructor creates one through Create
		/// and passes it to the wrapping constructor.
		/// </summary>
		public unsafe class QuadClass : ZenvoTia.GUI.ComponentClass
		{
			// Constructors
			public QuadClass() : this(Create(GUIComponentFactory.GUIComponentCreationType.TEXTURED_QUAD))
			{
			}
			/// <summary>
			/// Wraps an existing native component without creating or initialising anything.
			/// </summary>
			public QuadClass(GUIGenericComponentClass* component) : base(component)
			{
			}

			// Accessors
			public System.Drawing.Color TopLeftColor { get { return System.Drawing.Color.FromArgb((int)NativeFunctions.Get_Color_ARGB((RGBAClass*)((byte*)Get_Quad_Ptr() + 260))); } set { Set_Color((RGBAClass*)((byte*)Get_Quad_Ptr() + 260), value); } }
			/// <summary>
			/// Each corner color is an RGBA record 16 bytes after the previous one: +260, +276,
			/// +292, +308. Getters convert it to an ARGB int, and setters go through Set_Color.
			/// </summary>
			public System.Drawing.Color TopRightColor { get { return System.Drawing.Color.FromArgb((int)NativeFunctions.Get_Color_ARGB((RGBAClass*)((byte*)Get_Quad_Ptr() + 276))); } set { Set_Color((RGBAClass*)((byte*)Get_Quad_Ptr() + 276), value); } }
			public System.Drawing.Color BottomLeftColor { get { return System.Drawing.Color.FromArgb((int)NativeFunctions.Get_Color_ARGB((RGBAClass*)((byte*)Get_Quad_Ptr() + 292))); } set { Set_Color((RGBAClass*)((byte*)Get_Quad_Ptr() + 292), value); } }
			public System.Drawing.Color BottomRightColor { get { return System.Drawing.Color.FromArgb((int)NativeFunctions.Get_Color_ARGB((RGBAClass*)((byte*)Get_Quad_Ptr() + 308))); } set { Set_Color((RGBAClass*)((byte*)Get_Quad_Ptr() + 308), value); } }
			/// <summary>
			/// The getter strips path and extension from the stored name, while the setter stores
			/// the string as given. A value with a path therefore reads back shorter than it was
			/// written.
			/// </summary>
			public string Texture { get { return new string(NativeFunctions.Strip_Path_And_Extension(NativeFunctions.Get_C_String((StdString*)((byte*)Get_Quad_Ptr() + 332)))); } set { PGManagedFunction.std_Set_Name((StdString*)((byte*)Get_Quad_Ptr() + 332), Native.Ansi(value)); } }
			public ZenvoTia.PGRender.RenderModeType RenderMode
			{
				// Render mode is an int at +256, cast to the managed enum.
				get { return (ZenvoTia.PGRender.RenderModeType)(*(int*)((byte*)Get_Quad_Ptr() + 256)); }
				set
				{
					// Only a changed value is written and reported as an animated change, so
					// reassigning the same mode sends no notification.
					if ((int)value != *(int*)((byte*)Get_Quad_Ptr() + 256))
					{
						*(int*)((byte*)Get_Quad_Ptr() + 256) = (int)value;
						Handle_Animated_Property_Change(GUIAnimationApplicationType.RENDER_MODE);
					}
				}
			}
			/// <summary>
			/// Byte flag at +456.
			/// </summary>
			public bool UseAlphaCollision
			{
				[return: MarshalAs(UnmanagedType.U1)] get { return *((byte*)Get_Quad_Ptr() + 456) != 0; }
				[param: MarshalAs(UnmanagedType.U1)] set { *(bool*)((byte*)Get_Quad_Ptr() + 456) = value; }
			}
			/// <summary>
			/// Stored in radians at +324 and shown in degrees; 57.2957… is 180/π, so 1.5708 reads
			/// as about 90.
			/// </summary>
			public float Rotation
			{
				get { return (float)(*(float*)((byte*)Get_Quad_Ptr() + 324) * 57.2957763671875); }
				set
				{
					// Degrees go back to radians with π/180, and Set_Quad_Rotation stores the
					// result. ROTATION is reported on every assignment, even an unchanged one,
					// unlike RenderMode.
					NativeFunctions.Set_Quad_Rotation((GUIQuadClass*)Get_Quad_Ptr(), value * 0.017453292f);
					Handle_Animated_Property_Change(GUIAnimationApplicationType.ROTATION);
				}
			}
			public override bool IsVisual { [return: MarshalAs(UnmanagedType.U1)] get { return true; } }

			// Functions
			public void Autosize()
			{
				// Sizes from the full stored texture name, with path and extension, not the
				// stripped form that Texture returns.
				Autosize_To(new string(NativeFunctions.Get_C_String((StdString*)((byte*)Get_Quad_Ptr() + 332))));
			}

			// Protected Functions
			protected GUITexturedQuadClass* Get_Quad_Ptr()
			{
				return (GUITexturedQuadClass*)Component;
			}
		};

		/// <summary>
		/// Wraps a native text block and implements IText directly on its fields.
		/// </summary>
		public unsafe class TextClass : ZenvoTia.GUI.ComponentClass, ZenvoTia.GUI.IText
		{
			// Constructors
			public TextClass() : this(Create(GUIComponentFactory.GUIComponentCreationType.TEXT_BLOCK))
			{
			}
			public TextClass(GUIGenericComponentClass* component) : base(component)
			{
			}

			// Accessors
			public override bool IsVisual { [return: MarshalAs(UnmanagedType.U1)] get { return true; } }
			/// <summary>
			/// Read-only narrow string at +248.
			/// </summary>
			public virtual string TextID { get { return new string(NativeFunctions.Get_C_String((StdString*)((byte*)Get_Text_Ptr() + 248))); } }
			public virtual string Text
			{
				// The text is a wide string at +276 of the block.
				get { return new string(NativeFunctions.Get_Wide_C_String((WideString*)((byte*)Get_Text_Ptr() + 276))); }
				// fixed pins the managed string, so the native call gets a stable char pointer for
				// its duration; a null value gives a null pointer.
				set { fixed (char* text = value) NativeFunctions.Set_Wide_C_String((WideString*)((byte*)Get_Text_Ptr() + 276), text); }
			}
			public virtual string Font
			{
				get
				{
					// +348 holds a 32-bit pointer to the font object, whose name string sits 8
					// bytes into it.
					byte* font = (byte*)*(uint*)((byte*)Get_Text_Ptr() + 348);
					if (font == null)
					{
						// With no font set, an empty string is returned and nothing is
						// dereferenced.
						return "";
					}
					return new string(NativeFunctions.Get_C_String((StdString*)(font + 8)));
				}
				// Only a font of the library is taken; an unknown name leaves the current font.
				set
				{
					GUIFontClass* font = NativeFunctions.Find_Font(Native.Ansi(value));
					if (font != null)
					{
						NativeFunctions.Set_Text_Font(Get_Text_Ptr(), font);
					}
				}
			}
			/// <summary>
			/// These overrides add only setters that forward to the base; reading still uses the
			/// base getters.
			/// </summary>
			public override System.Drawing.RectangleF Bounds { set { base.Bounds = value; } }
			public override System.Drawing.RectangleF WorldBounds { set { base.WorldBounds = value; } }
			/// <summary>
			/// Always true for a text block, whereas ButtonClass answers by whether a child text
			/// block exists.
			/// </summary>
			public virtual bool HasText { [return: MarshalAs(UnmanagedType.U1)] get { return true; } }
			/// <summary>
			/// Set-only. A null object, or one with no native font, is ignored and the current font
			/// stays.
			/// </summary>
			public ZenvoTia.GUI.FontClass FontObject
			{
				set
				{
					if (value != null && value.Get_Font() != null)
					{
						NativeFunctions.Set_Text_Font(Get_Text_Ptr(), value.Get_Font());
					}
				}
			}
			public virtual ZenvoTia.GUI.IText.JustifyType Justification
			{
				// Justification is an int at +352 cast to the IText enum.
				get { return (ZenvoTia.GUI.IText.JustifyType)(*(int*)((byte*)Get_Text_Ptr() + 352)); }
				set
				{
					// Besides the value at +352, the setter writes 1 into the byte at +363, which
					// no getter here reads.
					GUITextBlockClass* text = Get_Text_Ptr();
					*(int*)((byte*)text + 352) = (int)value;
					*((byte*)text + 363) = 1;
				}
			}

			// Protected Functions
			protected GUITextBlockClass* Get_Text_Ptr()
			{
				return (GUITextBlockClass*)Component;
			}
		};

		/// <summary>
		/// Wraps a native line. Which diagonal of its bounds the line takes is kept on the managed
		/// side in LineOrientation and reapplied whenever the bounds move.
		/// </summary>
		public unsafe class LineClass : ZenvoTia.GUI.ComponentClass
		{
			// Public Enumerations
			public enum OrientationType : int
			{
				/// <summary>
				/// SW_NE is the case passed to Set_Line_Points as true.
				/// </summary>
				SW_NE = 1,
				NW_SE = 0
			};

			// Fields
			protected ZenvoTia.GUI.LineClass.OrientationType LineOrientation;

			// Constructors
			public LineClass() : this(Create(GUIComponentFactory.GUIComponentCreationType.LINE))
			{
			}
			public LineClass(GUIGenericComponentClass* component) : base(component)
			{
				GUILineClass* line = (GUILineClass*)Component;
				// Orientation is recovered from the native data. If the float at +264 exceeds the
				// one at +272 the line is SW_NE, otherwise NW_SE, so equal values give NW_SE.
				if (*(float*)((byte*)line + 264) > *(float*)((byte*)line + 272))
				{
					LineOrientation = OrientationType.SW_NE;
				}
				else
				{
					LineOrientation = OrientationType.NW_SE;
				}
			}

			// Accessors
			public float Width
			{
				// Read straight from +276 but written through Set_Line_Width.
				get { return *(float*)((byte*)Get_Line_Ptr() + 276); }
				set { NativeFunctions.Set_Line_Width(Get_Line_Ptr(), value); }
			}
			public override System.Drawing.RectangleF Bounds
			{
				set
				{
					base.Bounds = value;
					// After the base moves the bounds, the endpoints are rebuilt along the
					// diagonal that LineOrientation selects.
					NativeFunctions.Set_Line_Points(Get_Line_Ptr(), LineOrientation == OrientationType.SW_NE);
				}
			}
			public override System.Drawing.RectangleF WorldBounds
			{
				set
				{
					base.WorldBounds = value;
					NativeFunctions.Set_Line_Points(Get_Line_Ptr(), LineOrientation == OrientationType.SW_NE);
				}
			}
			public override bool IsVisual { [return: MarshalAs(UnmanagedType.U1)] get { return true; } }
			public ZenvoTia.GUI.LineClass.OrientationType Orientation
			{
				get { return LineOrientation; }
				set
				{
					// The current bounds are read, the orientation changed, and the same bounds
					// assigned back. Only the Bounds setter rebuilds the points, so this
					// reassignment redraws the line for the new orientation.
					System.Drawing.RectangleF bounds = Bounds;
					LineOrientation = value;
					Bounds = bounds;
				}
			}

			// Protected Functions
			protected GUILineClass* Get_Line_Ptr()
			{
				return (GUILineClass*)Component;
			}
		};

		/// <summary>
		/// Wraps a native button that owns quads and an optional child text block, whose pointer is
		/// at +348. Setters that change bounds, font, margins or justification end with
		/// Refit_Button_Quads so the quads follow.
		/// </summary>
		public unsafe class ButtonClass : ZenvoTia.GUI.ComponentClass, ZenvoTia.GUI.IText, ZenvoTia.GUI.IQuadCollection
		{
			// Public Enumerations
			public enum SizeModeType : int
			{
				SIZE_TO_HEIGHT = 2,
				SIZE_TO_WIDTH = 1,
				SIZE_NO_RESIZE = 0
			};

			/// <summary>
			/// Height in pixels of a button drawn by a click.
			/// </summary>
			public const int DefaultHeight = 32;

			// Constructors
			public ButtonClass(GUIGenericComponentClass* component) : base(component)
			{
			}
			/// <summary>
			/// Creating a button also runs Init_Button. The wrapping constructor skips it, so an
			/// existing native button keeps its state.
			/// </summary>
			public ButtonClass() : base(GUIComponentFactory.GUIComponentCreationType.BUTTON)
			{
				NativeFunctions.Init_Button((GUIButtonClass*)Component);
			}

			// Accessors
			public override System.Drawing.RectangleF Bounds
			{
				set
				{
					// After the base moves the button, its quads are refitted to the new bounds.
					base.Bounds = value;
					NativeFunctions.Refit_Button_Quads(Get_Button_Ptr());
				}
			}
			public override System.Drawing.RectangleF WorldBounds
			{
				set
				{
					base.WorldBounds = value;
					NativeFunctions.Refit_Button_Quads(Get_Button_Ptr());
				}
			}
			public virtual string TextID
			{
				get
				{
					// The child block's ID is at +248 of that block, the same offset
					// TextClass.TextID reads. Without a child the result is an empty string.
					byte* text = (byte*)*(uint*)((byte*)Get_Button_Ptr() + 348);
					if (text == null)
					{
						return "";
					}
					return new string(NativeFunctions.Get_C_String((StdString*)(text + 248)));
				}
			}
			public virtual string Text
			{
				get
				{
					// Same null check; the wide text sits at +276 of the child block, matching
					// TextClass.Text.
					byte* text = (byte*)*(uint*)((byte*)Get_Button_Ptr() + 348);
					if (text == null)
					{
						return "";
					}
					return new string(NativeFunctions.Get_Wide_C_String((WideString*)(text + 276)));
				}
				// Writes through a temporary TextClass wrapper that is disposed at the end of the
				// using block. Without a child block the value is dropped.
				set { using (TextClass text = Get_Text_Block()) if (text != null) text.Text = value; }
			}
			public virtual string Font
			{
				// Returns an empty string when there is no child block.
				get { using (TextClass text = Get_Text_Block()) return text == null ? "" : text.Font; }
				set
				{
					using (TextClass text = Get_Text_Block()) if (text != null) text.Font = value;
					// The refit runs even when no text block exists and nothing was set.
					NativeFunctions.Refit_Button_Quads(Get_Button_Ptr());
				}
			}
			public ZenvoTia.GUI.ButtonClass.SizeModeType SizeMode
			{
				// Size mode is read as an int at +392 but written through Set_Button_Size_Mode.
				get { return (ZenvoTia.GUI.ButtonClass.SizeModeType)(*(int*)((byte*)Get_Button_Ptr() + 392)); }
				set { NativeFunctions.Set_Button_Size_Mode(Get_Button_Ptr(), (GUIButtonClass.SizeModeType)value); }
			}
			public float TextMarginX
			{
				get { return *(float*)((byte*)Get_Button_Ptr() + 396); }
				set
				{
					*(float*)((byte*)Get_Button_Ptr() + 396) = value;
					// The margin is written first, so the refit that follows uses it.
					NativeFunctions.Refit_Button_Quads(Get_Button_Ptr());
				}
			}
			public float TextMarginY
			{
				get { return *(float*)((byte*)Get_Button_Ptr() + 400); }
				set
				{
					*(float*)((byte*)Get_Button_Ptr() + 400) = value;
					NativeFunctions.Refit_Button_Quads(Get_Button_Ptr());
				}
			}
			public virtual ZenvoTia.GUI.IText.JustifyType Justification
			{
				// Both directions go through native calls rather than a fixed offset.
				get { return (ZenvoTia.GUI.IText.JustifyType)NativeFunctions.Get_Button_Justification(Get_Button_Ptr()); }
				set
				{
					NativeFunctions.Set_Button_Justification(Get_Button_Ptr(), (GUIFontClass.JustifyType)value);
					NativeFunctions.Refit_Button_Quads(Get_Button_Ptr());
				}
			}
			/// <summary>
			/// True only when the child text block pointer at +348 is nonzero.
			/// </summary>
			public virtual bool HasText { [return: MarshalAs(UnmanagedType.U1)] get { return *(uint*)((byte*)Get_Button_Ptr() + 348) != 0; } }
			public bool MouseDownAsOverlay
			{
				// Byte flag at +389; MouseOverAsOverlay uses +388.
				[return: MarshalAs(UnmanagedType.U1)] get { return *((byte*)Get_Button_Ptr() + 389) != 0; }
				[param: MarshalAs(UnmanagedType.U1)] set { *(bool*)((byte*)Get_Button_Ptr() + 389) = value; }
			}
			public bool MouseOverAsOverlay
			{
				[return: MarshalAs(UnmanagedType.U1)] get { return *((byte*)Get_Button_Ptr() + 388) != 0; }
				[param: MarshalAs(UnmanagedType.U1)] set { *(bool*)((byte*)Get_Button_Ptr() + 388) = value; }
			}
			public bool ExpandOnHighlight
			{
				// Byte flags at +409 here and +410 for TextShakeOnHighlight.
				[return: MarshalAs(UnmanagedType.U1)] get { return *((byte*)Get_Button_Ptr() + 409) != 0; }
				[param: MarshalAs(UnmanagedType.U1)] set { *(bool*)((byte*)Get_Button_Ptr() + 409) = value; }
			}
			public bool TextShakeOnHighlight
			{
				[return: MarshalAs(UnmanagedType.U1)] get { return *((byte*)Get_Button_Ptr() + 410) != 0; }
				[param: MarshalAs(UnmanagedType.U1)] set { *(bool*)((byte*)Get_Button_Ptr() + 410) = value; }
			}

			// Functions
			public void Refit_Quads()
			{
				// Lets a caller run the same quad refit that the size-related setters perform.
				NativeFunctions.Refit_Button_Quads(Get_Button_Ptr());
			}

			// Protected Functions
			protected GUIButtonClass* Get_Button_Ptr()
			{
				return (GUIButtonClass*)Component;
			}

			protected TextClass Get_Text_Block()
			{
				// Each call returns a fresh wrapper around the child block, or null when +348 is
				// zero. Callers here dispose it with using.
				uint text = *(uint*)((byte*)Get_Button_Ptr() + 348);
				return text == 0 ? null : new TextClass((GUIGenericComponentClass*)text);
			}
		};

		/// <summary>
		/// Wraps a component that shows another scene. The file name is a narrow string at +192,
		/// and the loaded scene's pointer is at +220.
		/// </summary>
		public unsafe class SceneReferenceClass : ZenvoTia.GUI.ComponentClass
		{
			// Constructors
			public SceneReferenceClass(GUIGenericComponentClass* component) : base(component)
			{
			}
			public SceneReferenceClass() : base(GUIComponentFactory.GUIComponentCreationType.SCENE_REFERENCE)
			{
			}

			// Accessors
			/// <summary>
			/// Setting the file loads the referenced scene (a bare name is Data/GUI/name.bui), which the reference keeps at +220.
			/// </summary>
			public string SceneFilename
			{
				get { return new string(NativeFunctions.Get_C_String((StdString*)((byte*)Get_Scene_Reference_Ptr() + 192))); }
				set
				{
					// The name is stored before loading, so it stays set even if Load throws.
					PGManagedFunction.std_Set_Name((StdString*)((byte*)Get_Scene_Reference_Ptr() + 192), Native.Ansi(value));
					uint* slot = (uint*)((byte*)Get_Scene_Reference_Ptr() + 220);
					using (SceneClass scene = new SceneClass())
					{
						// A value with any extension is loaded unchanged, e.g. menu.bui; a bare
						// menu becomes Data/GUI/menu.bui.
						scene.Load(System.IO.Path.HasExtension(value) ? value : "Data/GUI/" + value + ".bui");
						// The old scene's reference is released and the new one gains a reference
						// before its pointer is stored. The slot thus keeps its own reference
						// after the temporary wrapper is disposed.
						Module1.Release_Ref((RefCountClass*)*slot);
						Module1.Add_Ref((RefCountClass*)scene.Get_Component());
						*slot = (uint)scene.Get_Component();
					}
				}
			}
			public float Rotation
			{
				// Rotation is radians at +224, converted like QuadClass.Rotation.
				get { return (float)(*(float*)((byte*)Get_Scene_Reference_Ptr() + 224) * 57.2957763671875); }
				set
				{
					NativeFunctions.Set_Scene_Reference_Rotation(Get_Scene_Reference_Ptr(), value * 0.017453292f);
					Handle_Animated_Property_Change(GUIAnimationApplicationType.ROTATION);
				}
			}

			// Functions
			public void Autosize()
			{
				// Takes the owning scene's native width and height as the parent size.
				Autosize(Get_Scene().NativeWidth, Get_Scene().NativeHeight);
			}

			/// <summary>
			/// Sizes the reference to the referenced scene's pixel size as a fraction of the
			/// parent: a 400x300 scene in an 800x600 parent gives 0.5 by 0.5. X and Y are kept, and
			/// without a loaded scene nothing changes.
			/// </summary>
			public void Autosize(int parent_scene_width, int parent_scene_height)
			{
				GUISceneClass* scene = (GUISceneClass*)*(uint*)((byte*)Get_Scene_Reference_Ptr() + 220);
				if (scene != null)
				{
					System.Drawing.RectangleF bounds = WorldBounds;
					// Reads the referenced scene's native width and height at +520 and +524, as
					// SceneClass does.
					bounds.Width = (float)((double)(float)(*(int*)((byte*)scene + 520)) / (double)(float)parent_scene_width);
					bounds.Height = (float)((double)(float)(*(int*)((byte*)scene + 524)) / (double)(float)parent_scene_height);
					WorldBounds = bounds;
				}
			}

			// Protected Functions
			protected GUISceneReferenceClass* Get_Scene_Reference_Ptr()
			{
				return (GUISceneReferenceClass*)Component;
			}
		};

		/// <summary>
		/// Wraps a native movie quad. Its colors, render mode and corner offsets match QuadClass.
		/// </summary>
		public unsafe class MovieClass : ZenvoTia.GUI.ComponentClass
		{
			// Constructors
			public MovieClass() : this(Create(GUIComponentFactory.GUIComponentCreationType.MOVIE_QUAD))
			{
			}
			public MovieClass(GUIGenericComponentClass* component) : base(component)
			{
				GUIMovieQuadClass* movie = (GUIMovieQuadClass*)Component;
				// When the int at +432 is zero, the movie is opened first. A refresh follows in
				// every case, so wrapping a movie always touches the native movie.
				if (*(int*)((byte*)movie + 432) == 0)
				{
					NativeFunctions.Open_Movie(movie);
				}
				NativeFunctions.Refresh_Movie((GUIMovieQuadClass*)Component);
			}

			// Accessors
			public System.Drawing.Color TopLeftColor { get { return System.Drawing.Color.FromArgb((int)NativeFunctions.Get_Color_ARGB((RGBAClass*)((byte*)Get_Movie_Ptr() + 260))); } set { Set_Color((RGBAClass*)((byte*)Get_Movie_Ptr() + 260), value); } }
			public System.Drawing.Color TopRightColor { get { return System.Drawing.Color.FromArgb((int)NativeFunctions.Get_Color_ARGB((RGBAClass*)((byte*)Get_Movie_Ptr() + 276))); } set { Set_Color((RGBAClass*)((byte*)Get_Movie_Ptr() + 276), value); } }
			public System.Drawing.Color BottomLeftColor { get { return System.Drawing.Color.FromArgb((int)NativeFunctions.Get_Color_ARGB((RGBAClass*)((byte*)Get_Movie_Ptr() + 292))); } set { Set_Color((RGBAClass*)((byte*)Get_Movie_Ptr() + 292), value); } }
			public System.Drawing.Color BottomRightColor { get { return System.Drawing.Color.FromArgb((int)NativeFunctions.Get_Color_ARGB((RGBAClass*)((byte*)Get_Movie_Ptr() + 308))); } set { Set_Color((RGBAClass*)((byte*)Get_Movie_Ptr() + 308), value); } }
			public string MovieName
			{
				// Movie name is a narrow string at +340.
				get { return new string(NativeFunctions.Get_C_String((StdString*)((byte*)Get_Movie_Ptr() + 340))); }
				set
				{
					PGManagedFunction.std_Set_Name((StdString*)((byte*)Get_Movie_Ptr() + 340), Native.Ansi(value));
					// Open_Movie runs on every assignment, even when the name is unchanged.
					NativeFunctions.Open_Movie(Get_Movie_Ptr());
				}
			}
			public bool Loop
			{
				// Byte flag at +436.
				[return: MarshalAs(UnmanagedType.U1)] get { return *((byte*)Get_Movie_Ptr() + 436) != 0; }
				[param: MarshalAs(UnmanagedType.U1)] set { *(bool*)((byte*)Get_Movie_Ptr() + 436) = value; }
			}
			public bool HasAlpha
			{
				// Byte flag at +437. The setter refreshes the movie after writing it.
				[return: MarshalAs(UnmanagedType.U1)] get { return *((byte*)Get_Movie_Ptr() + 437) != 0; }
				[param: MarshalAs(UnmanagedType.U1)]
				set
				{
					*(bool*)((byte*)Get_Movie_Ptr() + 437) = value;
					NativeFunctions.Refresh_Movie(Get_Movie_Ptr());
				}
			}
			public override bool IsVisual { [return: MarshalAs(UnmanagedType.U1)] get { return true; } }
			public ZenvoTia.PGRender.RenderModeType RenderMode
			{
				get { return (ZenvoTia.PGRender.RenderModeType)(*(int*)((byte*)Get_Movie_Ptr() + 256)); }
				set
				{
					// As in QuadClass, only a changed mode is written and reported.
					if ((int)value != *(int*)((byte*)Get_Movie_Ptr() + 256))
					{
						*(int*)((byte*)Get_Movie_Ptr() + 256) = (int)value;
						Handle_Animated_Property_Change(GUIAnimationApplicationType.RENDER_MODE);
					}
				}
			}
			public bool HasAudio
			{
				// Byte flag at +456.
				[return: MarshalAs(UnmanagedType.U1)] get { return *((byte*)Get_Movie_Ptr() + 456) != 0; }
				[param: MarshalAs(UnmanagedType.U1)] set { *(bool*)((byte*)Get_Movie_Ptr() + 456) = value; }
			}

			// Functions
			public void Autosize()
			{
				// Sizes to the name MovieName returns, which is not stripped of path or extension.
				Autosize_To(MovieName);
			}

			// Protected Functions
			protected GUIMovieQuadClass* Get_Movie_Ptr()
			{
				return (GUIMovieQuadClass*)Component;
			}
		};

		public unsafe partial class ModelClass : ZenvoTia.GUI.ComponentClass
		{
			// Accessors
			public System.Collections.ArrayList BoneNames
			{
				// Builds a new list on each read. A null model pointer at +196 gives an empty
				// list.
				get
				{
					System.Collections.ArrayList names = new System.Collections.ArrayList();
					alHModel* model = (alHModel*)*(uint*)((byte*)Get_Model_Ptr() + 196);
					if (model != null)
					{
						int count = NativeFunctions.Get_Bone_Count(model);
						for (int index = 0; index < count; index++)
						{
							names.Add(new string(NativeFunctions.Get_Bone_Name(model, index)));
						}
					}
					return names;
				}
			}
			public string CameraBone
			{
				get
				{
					// A value of -1 at +988 means no camera bone and yields an empty string.
					// Otherwise the index is looked up on the model at +196.
					int boneIndex = *(int*)((byte*)Get_Model_Ptr() + 988);
					if (boneIndex == -1)
					{
						return "";
					}
					return new string(NativeFunctions.Get_Bone_Name((alHModel*)*(uint*)((byte*)Get_Model_Ptr() + 196), boneIndex));
				}
			}
			public int CameraBoneIndex
			{
				get { return *(int*)((byte*)Get_Model_Ptr() + 988); }
				// The index is written before Update_Camera_Bone so the update sees it. -1 is the
				// value CameraBone treats as none.
				set
				{
					*(int*)((byte*)Get_Model_Ptr() + 988) = value;
					NativeFunctions.Update_Camera_Bone(Get_Model_Ptr());
				}
			}
			public override bool IsVisual { [return: MarshalAs(UnmanagedType.U1)] get { return true; } }
			public float CameraFOV
			{
				// The camera record starts at +200 of the model, and its angle in radians is at
				// +72 of that record.
				get { return (float)(*(float*)((byte*)Get_Model_Ptr() + 200 + 72) * 57.2957763671875); }
				set
				{
					// Before the write, the float at +76 is read into aspect, and afterwards it is
					// written back unchanged. In between, the int at +68 is cleared and the angle
					// stored in radians. Projection is then recomputed before view.
					byte* camera = (byte*)Get_Model_Ptr() + 200;
					float aspect = *(float*)(camera + 76);
					*(int*)(camera + 68) = 0;
					*(float*)(camera + 72) = value * 0.017453292f;
					*(float*)(camera + 76) = aspect;
					NativeFunctions.Update_Camera_Projection((alCamera*)camera);
					NativeFunctions.Update_Camera_View((alCamera*)camera);
				}
			}
			public bool LoopAnimation
			{
				// Byte flag at +1016.
				[return: MarshalAs(UnmanagedType.U1)] get { return *((byte*)Get_Model_Ptr() + 1016) != 0; }
				[param: MarshalAs(UnmanagedType.U1)] set { *(bool*)((byte*)Get_Model_Ptr() + 1016) = value; }
			}
			/// <summary>
			/// The first entry is always "(none)". Animation files named ModelName_*.ala are
			/// searched first under Data\Art\Models and then under ..\Art\Models, both relative to
			/// the working directory. A missing Data\Art\Models is skipped; the second search throws if its directory does not exist.
			/// </summary>
			public System.Collections.ArrayList AnimationList
			{
				get
				{
					System.Collections.ArrayList animations = new System.Collections.ArrayList();
					animations.Add("(none)");
					// Without a model, only (none) is returned and no directory is searched.
					if ((alHModel*)*(uint*)((byte*)Get_Model_Ptr() + 196) == null)
					{
						return animations;
					}
					string[] files = System.IO.Directory.Exists("Data\\Art\\Models") ? System.IO.Directory.GetFiles("Data\\Art\\Models", ModelName + "_*.ala") : new string[0];
					if (files.Length == 0)
					{
						files = System.IO.Directory.GetFiles("..\\Art\\Models", ModelName + "_*.ala");
					}
					for (int index = 0; index < files.Length; index++)
					{
						// GetFileNameWithoutExtension keeps the model prefix, so an entry reads
						// like ModelName_walk.
						animations.Add(System.IO.Path.GetFileNameWithoutExtension(files[index]));
					}
					return animations;
				}
			}
			public string AnimationName
			{
				// Narrow string at +700. The setter only stores the name; nothing here reloads the
				// animation.
				get { return new string(NativeFunctions.Get_C_String((StdString*)((byte*)Get_Model_Ptr() + 700))); }
				set { PGManagedFunction.std_Set_Name((StdString*)((byte*)Get_Model_Ptr() + 700), Native.Ansi(value)); }
			}
			public System.Drawing.Color LightAmbient
			{
				// Ambient color is an RGBA record at +648.
				get { return System.Drawing.Color.FromArgb((int)NativeFunctions.Get_Color_ARGB((RGBAClass*)((byte*)Get_Model_Ptr() + 648))); }
				set { Set_Color((RGBAClass*)((byte*)Get_Model_Ptr() + 648), value); }
			}
			public System.Drawing.Color LightSpecular
			{
				// Specular color is an RGBA record at +664.
				get { return System.Drawing.Color.FromArgb((int)NativeFunctions.Get_Color_ARGB((RGBAClass*)((byte*)Get_Model_Ptr() + 664))); }
				set { Set_Color((RGBAClass*)((byte*)Get_Model_Ptr() + 664), value); }
			}
			/// <summary>
			/// True when the model pointer at +196 is set.
			/// </summary>
			public bool HasModel { [return: MarshalAs(UnmanagedType.U1)] get { return (alHModel*)*(uint*)((byte*)Get_Model_Ptr() + 196) != null; } }

			// Functions
			[SpecialName]
			public System.Drawing.Color get_LightDiffuse(int index)
			{
				// Diffuse colors are 16-byte RGBA records from +600, so index 2 reads +632.
				return System.Drawing.Color.FromArgb((int)NativeFunctions.Get_Color_ARGB((RGBAClass*)((byte*)Get_Model_Ptr() + 600 + 16 * index)));
			}

			[SpecialName]
			public void set_LightDiffuse(int index, System.Drawing.Color diffuse)
			{
				Set_Color((RGBAClass*)((byte*)Get_Model_Ptr() + 600 + 16 * index), diffuse);
			}

			[SpecialName]
			public float get_LightIntensity(int index)
			{
				// Intensity goes through native calls in both directions, with no offset here.
				return NativeFunctions.Get_Light_Intensity(Get_Model_Ptr(), index);
			}

			[SpecialName]
			public void set_LightIntensity(int index, float intensity)
			{
				NativeFunctions.Set_Light_Intensity(Get_Model_Ptr(), index, intensity);
			}

			[SpecialName]
			public float get_LightZAngle(int index)
			{
				// The native angle is in radians and is returned in degrees.
				return (float)(NativeFunctions.Get_Light_Z_Angle(Get_Model_Ptr(), index) * 57.2957763671875);
			}

			[SpecialName]
			public void set_LightZAngle(int index, float z_angle)
			{
				NativeFunctions.Set_Light_Z_Angle(Get_Model_Ptr(), index, z_angle * 0.017453292f);
			}

			/// <summary>
			/// Tilt uses the same degree-radian conversion as the Z angle.
			/// </summary>
			[SpecialName]
			public float get_LightTilt(int index) { return (float)(NativeFunctions.Get_Light_Tilt(Get_Model_Ptr(), index) * 57.2957763671875); }

			[SpecialName]
			public void set_LightTilt(int index, float tilt) { NativeFunctions.Set_Light_Tilt(Get_Model_Ptr(), index, tilt * 0.017453292f); }

			// Protected Functions
			protected GUI3DModelClass* Get_Model_Ptr()
			{
				return (GUI3DModelClass*)Component;
			}
		};

		/// <summary>
		/// Wraps a native clock-style progress indicator. Only the creating constructor runs
		/// Init_Clock_Progress.
		/// </summary>
		public unsafe class ClockProgressClass : ZenvoTia.GUI.ComponentClass
		{
			// Constructors
			public ClockProgressClass(GUIGenericComponentClass* component) : base(component)
			{
			}
			public ClockProgressClass() : base(GUIComponentFactory.GUIComponentCreationType.CLOCK_PROGRESS)
			{
				NativeFunctions.Init_Clock_Progress((GUIClockProgressClass*)Component);
			}

			// Accessors
			public float Filled
			{
				// Read straight from +264 but written through Set_Clock_Filled.
				get { return *(float*)((byte*)Get_Clock_Ptr() + 264); }
				set { NativeFunctions.Set_Clock_Filled(Get_Clock_Ptr(), value); }
			}
			public bool Clockwise
			{
				// True only when the int at +268 equals CLOCKWISE, so any other value reads false.
				// Writing false sets COUNTER_CLOCKWISE.
				[return: MarshalAs(UnmanagedType.U1)]
				get { return (GUIClockProgressClass.DirectionType)(*(int*)((byte*)Get_Clock_Ptr() + 268)) == GUIClockProgressClass.DirectionType.CLOCKWISE; }
				[param: MarshalAs(UnmanagedType.U1)]
				set
				{
					GUIClockProgressClass.DirectionType direction = value ? GUIClockProgressClass.DirectionType.CLOCKWISE : GUIClockProgressClass.DirectionType.COUNTER_CLOCKWISE;
					NativeFunctions.Set_Clock_Direction(Get_Clock_Ptr(), direction);
				}
			}
			public ZenvoTia.PGRender.RenderModeType RenderMode
			{
				// Unlike QuadClass, render mode here goes through native calls in both directions.
				get { return (ZenvoTia.PGRender.RenderModeType)NativeFunctions.Get_Clock_Render_Mode(Get_Clock_Ptr()); }
				set { NativeFunctions.Set_Clock_Render_Mode(Get_Clock_Ptr(), (alPrimRenderMode)value); }
			}

			public string Texture
			{
				// Narrow string at +300, stripped of path and extension when read and stored as
				// given when written.
				get { return new string(NativeFunctions.Strip_Path_And_Extension(NativeFunctions.Get_C_String((StdString*)((byte*)Get_Clock_Ptr() + 300)))); }
				set { PGManagedFunction.std_Set_Name((StdString*)((byte*)Get_Clock_Ptr() + 300), Native.Ansi(value)); }
			}

			// Functions
			public void Autosize()
			{
				// Sizes from the full stored texture name.
				Autosize_To(new string(NativeFunctions.Get_C_String((StdString*)((byte*)Get_Clock_Ptr() + 300))));
			}

			// Protected Functions
			protected GUIClockProgressClass* Get_Clock_Ptr()
			{
				return (GUIClockProgressClass*)Component;
			}
		};

		/// <summary>
		/// Wraps a delegated renderable, which has no properties beyond being visual.
		/// </summary>
		public unsafe class DelegatedRenderableClass : ZenvoTia.GUI.ComponentClass
		{
			// Constructors
			public DelegatedRenderableClass() : this(Create(GUIComponentFactory.GUIComponentCreationType.DELEGATED_RENDERABLE))
			{
			}
			public DelegatedRenderableClass(GUIGenericComponentClass* component) : base(component)
			{
			}

			// Accessors
			public override bool IsVisual { [return: MarshalAs(UnmanagedType.U1)] get { return true; } }
		};

		/// <summary>
		/// Wraps a native progress bar. Bounds changes refit both the frame quads and the fill.
		/// </summary>
		public unsafe class ProgressBarClass : ZenvoTia.GUI.ComponentClass, ZenvoTia.GUI.IQuadCollection
		{
			public const int DefaultHeight = 16;

			// Constructors
			public ProgressBarClass(GUIGenericComponentClass* component) : base(component)
			{
			}
			public ProgressBarClass() : base(GUIComponentFactory.GUIComponentCreationType.PROGRESS_BAR)
			{
				NativeFunctions.Init_Progress_Bar((GUIProgressBarClass*)Component);
			}

			// Accessors
			public override System.Drawing.RectangleF Bounds
			{
				set
				{
					base.Bounds = value;
					// Frame quads are refitted first, then the fill.
					NativeFunctions.Refit_Progress_Bar_Quads(Get_Progress_Bar_Ptr());
					NativeFunctions.Refit_Progress_Bar_Fill(Get_Progress_Bar_Ptr());
				}
			}
			public override System.Drawing.RectangleF WorldBounds
			{
				set
				{
					base.WorldBounds = value;
					NativeFunctions.Refit_Progress_Bar_Quads(Get_Progress_Bar_Ptr());
					NativeFunctions.Refit_Progress_Bar_Fill(Get_Progress_Bar_Ptr());
				}
			}
			public float Filled
			{
				// Read straight from +260 but written through Set_Progress_Bar_Filled.
				get { return *(float*)((byte*)Get_Progress_Bar_Ptr() + 260); }
				set { NativeFunctions.Set_Progress_Bar_Filled(Get_Progress_Bar_Ptr(), value); }
			}
			public bool Horizontal
			{
				[return: MarshalAs(UnmanagedType.U1)] get { return *((byte*)Get_Progress_Bar_Ptr() + 264) != 0; }
				[param: MarshalAs(UnmanagedType.U1)]
				set
				{
					// The stored byte is compared with 1 or 0, so the swap runs only when the
					// value differs.
					if ((value ? 1 : 0) != *((byte*)Get_Progress_Bar_Ptr() + 264))
					{
						*(bool*)((byte*)Get_Progress_Bar_Ptr() + 264) = value;
						// Swaps pixel width and height and keeps X and Y. For example, 0.5 by 0.05
						// in an 800x600 scene is 400x30 pixels, which becomes 30/800 = 0.0375 wide
						// and 400/600 ≈ 0.667 high.
						System.Drawing.RectangleF bounds = WorldBounds;
						int width = (int)(bounds.Width * (double)(float)Get_Scene().NativeWidth + 0.5);
						int height = (int)(bounds.Height * (double)(float)Get_Scene().NativeHeight + 0.5);
						bounds.Width = (float)((double)(float)height / (double)(float)Get_Scene().NativeWidth);
						bounds.Height = (float)((double)(float)width / (double)(float)Get_Scene().NativeHeight);
						// Assigning WorldBounds runs this class's override, so quads and fill are
						// refitted to the new shape.
						WorldBounds = bounds;
					}
				}
			}

			// Functions
			public void Refit_Quads()
			{
				// Runs the same two refits as the bounds setters, in the same order.
				NativeFunctions.Refit_Progress_Bar_Quads(Get_Progress_Bar_Ptr());
				NativeFunctions.Refit_Progress_Bar_Fill(Get_Progress_Bar_Ptr());
			}

			// Protected Functions
			protected GUIProgressBarClass* Get_Progress_Bar_Ptr()
			{
				return (GUIProgressBarClass*)Component;
			}
		};
	};
};
