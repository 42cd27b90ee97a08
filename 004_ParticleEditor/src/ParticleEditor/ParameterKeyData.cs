using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace ParticleEditor
{
    /// <summary>
    /// The keys of one keyed plug-in parameter as graph points, kept as the Tag of their curve. A
    /// colour key carries an RGBAWrapperClass and a texture key a Vector4WrapperClass in its Tag.
    /// </summary>
    public unsafe class ParameterKeyData
    {
        private ParameterClass* Parameter;
        private CurveItem Curve;
        public EmitterFileClass EmitterFile;
        public PointPairList GraphPoints;

        /// <summary>
        /// Reads the parameter's keys and adds them to the pane as a curve tagged with this object.
        /// </summary>
        public ParameterKeyData(EmitterFileClass emitter_file, ParameterClass* parameter, GraphPane pane, Color color)
        {
            EmitterFile = emitter_file;
            Parameter = parameter;
            GraphPoints = new PointPairList();
            for (int i = 0; i < ParameterClass.Key_Count(parameter); i++)
            {
                ParameterKeyClass* key = ParameterClass.Get_Key(parameter, i);
                Vector4 v = key->Value;
                PointPair pair = new PointPair(key->Time, parameter->Kind == ParameterKind.Scalar ? v.x : 0);
                if (parameter->Kind == ParameterKind.RGBA) pair.Tag = new RGBAWrapperClass(v.x, v.y, v.z, v.w);
                if (parameter->Kind == ParameterKind.UV) pair.Tag = new Vector4WrapperClass(v.x, v.y, v.z, v.w);
                GraphPoints.Add(pair);
            }
            Curve = pane.AddCurve(ParameterClass.Get_Name(parameter), GraphPoints, color, SymbolType.Circle);
            Curve.Tag = this;
        }

        public void Select()
        {
            ((LineItem)Curve).Line.Width = 3;
        }

        public void Deselect()
        {
            ((LineItem)Curve).Line.Width = 1;
        }

        public void Sort_Points()
        {
            GraphPoints.Sort(SortType.XValues);
        }

        /// <summary>
        /// Writes the points back into the parameter as its keys, in list order.
        /// </summary>
        public void Update_Parameter()
        {
            ParameterClass.Clear_Keys(Parameter);
            foreach (PointPair pair in GraphPoints)
            {
                Vector4 v = new Vector4 { x = (float)pair.Y };
                RGBAWrapperClass color = pair.Tag as RGBAWrapperClass;
                Vector4WrapperClass range = pair.Tag as Vector4WrapperClass;
                if (color != null) v = new Vector4 { x = color.r, y = color.g, z = color.b, w = color.a };
                if (range != null) v = new Vector4 { x = range.X, y = range.Y, z = range.Z, w = range.W };
                ParameterClass.Add_Key(Parameter, (float)pair.X, v);
            }
        }
    }

    /// <summary>
    /// Tag of a control that works in a pair: the partner control and, for a texture strip, its
    /// texture and the file it came from.
    /// </summary>
    public class ControlTagClass
    {
        public Bitmap Texture;
        public string TextureFile;
        public Control LinkedControl;

        public ControlTagClass(Bitmap texture, Control linked_control)
        {
            Texture = texture;
            LinkedControl = linked_control;
        }
    }
}
