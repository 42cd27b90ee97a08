/*
 * Drives ParticleEditor's Form1 directly and reaches its native emitter through raw pointers.
 * Particle returns particle 0 of the emitter's group, and Parameter picks one parameter of one of
 * that particle's plug-ins. Both read through form.EmitterFile, so they follow whichever emitter
 * New_File or Open_File installed. One test checks a new form's defaults. The other changes
 * settings, saves, starts a new file and reopens the saved one to read them back.
 */
using System.IO;
using System.Linq;
using ParticleEditor;
using Xunit;
using ZedGraph;

public unsafe class Form1Tests
{
    static alPGParticle* Particle(Form1 form)
    {
        return alPGParticleGroup.Get_Particle(alPGParticleEmitter.GetGroup(form.EmitterFile.Emitter), 0);
    }

    /// <summary>
    /// plug_in indexes the particle's plug-ins, and index selects from that plug-in's parameter
    /// list.
    /// </summary>
    static ParameterClass* Parameter(Form1 form, int plug_in, int index)
    {
        return ParameterListClass.Get(Module1.GetPluginParameters(alPGParticle.Get_PlugIn(Particle(form), plug_in)), index);
    }

    [Fact]
    public void Start_Opens_A_New_Emitter_With_A_Panel_For_Each_PlugIn()
    {
        using (Form1 form = new Form1())
        {
            Assert.True(form.EmitterFile.NewFile);
            Assert.Equal("NewParticle.alo", form.EmitterFile.Filename);
            PlugInParameterPanel[] panels = form.PlugInFlow.Controls.Cast<PlugInParameterPanel>().ToArray();
            // A new emitter has four plug-in panels plus one modifier panel, the last, for the
            // drag modifier.
            Assert.Equal(new[] { "Spawner", "Transformer", "Stomper", "Visualizer", "Drag Modifier" }, panels.Select(p => p.PluginName));
            Assert.Equal(new[] { false, false, false, false, true }, panels.Select(p => p.ModifierPanel));
            Assert.All(panels, p => Assert.NotEmpty(p.ParameterControls[0].Controls));
            Assert.Equal(2, form.SettingsFlow.Controls.Count);
        }
    }

    [Fact]
    public void Save_As_And_Open_Round_Trip_The_Changed_Settings()
    {
        string file = Path.Combine(Path.GetTempPath(), "pe_round_trip.alo");
        using (Form1 form = new Form1())
        {
            alPGParticleGroup* group = alPGParticleEmitter.GetGroup(form.EmitterFile.Emitter);
            Vector3 position = new Vector3 { x = 1, y = 2, z = 3 };
            Module1.SetParticleGroupPosition(group, &position);
            Module1.SetParticleGroupEndTime(group, 4.5f);
            Module1.SetLightSourceWidth(form.EmitterFile.LightFieldSource, 7);
            // The test treats parameter 1 of plug-in 0 as a shape and parameter 3 of plug-in 3 as
            // a string.
            Module1.SetShapeOuterRadius((ShapeParameterClass*)Parameter(form, 0, 1), 2.5f);
            alPGPPlugin.Set_Text(Module1.GetStringValue((StringParameterClass*)Parameter(form, 3, 3)), "smoke.tga");
            // Showing parameter 0 of plug-in 1 fills the graph window, and its first curve's tag
            // holds the key data. A point at time 0.5 with value 9 is added, sorted and written
            // back to the parameter.
            form.Show_Parameter(Parameter(form, 1, 0));
            ParameterKeyData keys = (ParameterKeyData)form.GraphWindow.MainGraph.GraphPane.CurveList[0].Tag;
            keys.GraphPoints.Add(0.5, 9);
            keys.Sort_Points();
            keys.Update_Parameter();
            // Adding modifier 4 gives the particle a second modifier.
            alPGParticle.Add_Modifier(Particle(form), 4);

            Assert.True(form.Save_File_As(file));
            Assert.False(form.EmitterFile.Modified);
            form.EmitterFile.Modified = false;
            form.New_File();
            Assert.True(form.EmitterFile.NewFile);
            // The new file resets to the single default modifier.
            Assert.Equal(1, Module1.ParticleModifierCount(Particle(form)));

            Assert.True(form.Open_File(file));
            // Opening a file replaces the emitter, so the group pointer must be fetched again.
            group = alPGParticleEmitter.GetGroup(form.EmitterFile.Emitter);
            Assert.False(form.EmitterFile.NewFile);
            // Raw floats in the group and the light source must hold the 3, 4.5 and 7 written
            // before saving.
            Assert.Equal(3f, *(float*)((byte*)group + 816));
            Assert.Equal(4.5f, *(float*)((byte*)group + 824));
            Assert.Equal(7f, *(float*)((byte*)form.EmitterFile.LightFieldSource + 224));
            Assert.Equal(2.5f, Module1.GetShapeOuterRadius((ShapeParameterClass*)Parameter(form, 0, 1)));
            Assert.Equal("smoke.tga", new string(Module1.GetStringText(Module1.GetStringValue((StringParameterClass*)Parameter(form, 3, 3)))));
            ParameterClass* speed = Parameter(form, 1, 0);
            // The added key sits between the two existing ones, making three keys with the new one
            // at index 1.
            Assert.Equal(3, ParameterClass.Key_Count(speed));
            Assert.Equal(0.5f, ParameterClass.Get_Key(speed, 1)->Time);
            Assert.Equal(9f, ParameterClass.Get_Key(speed, 1)->Value.x);
            // The five default panels plus the added modifier give six.
            Assert.Equal(6, form.PlugInFlow.Controls.Count);
        }
        // The saved file is deleted only after the form is disposed.
        File.Delete(file);
    }
}
