/*
 * Declares enums only, with no behaviour: drawing tool choices, render sample counts, object and
 * item kinds, axes, cards and the states of several game flows.
 */
using UnityEngine;

/// <summary>
/// Each tool enum has the same members but is a separate type, so a value needs a cast to move
/// between them; None is 0 and Vector is 4.
/// </summary>
public enum Tool2 {
	None, Line, Brush, Eraser, Vector 
}

public enum Tool_S102_C2 {
	None, Line, Brush, Eraser, Vector 
}

public enum ToolPaint{
	None, Line, Brush, Eraser, Vector 
}

public enum ToolPaint_109_C3{
	None, Line, Brush, Eraser, Vector 
}

public enum ToolPaint_105C3{
	None, Line, Brush, Eraser, Vector 
}

public enum ToolPaint_103{
	None, Line, Brush, Eraser, Vector 
}

public enum ToolPaint_s205C2{
	None, Line, Brush, Eraser, Vector 
}

public enum ToolPaint_209
{
	None, Line, Brush, Eraser, Vector 
}

public enum ToolPaint_204
{
	None, Line, Brush, Eraser, Vector 
}


public enum ToolPaint_ep204
{
    None, Line, Brush, Eraser, Vector
}

public enum ToolPaint_e203_w3
{
	None, Line, Brush, Eraser, Vector 
}

public enum Tool_e203_w2
{
	None, Line, Brush, Eraser, Vector
}

public enum Tool_e203_w2_1
{
	None, Line, Brush, Eraser, Vector
}

public enum Tool_e203_w2_2
{
	None, Line, Brush, Eraser, Vector
}

public enum Tool_e203_w2_3
{
	None, Line, Brush, Eraser, Vector
}

public enum Tool_231_c3
{
    None, Line, Brush, Eraser, Vector, 
}

public enum ToolPaint_e106
{
	None, Line, Brush, Eraser, Vector
}


/// <summary>
/// Samples by which the object is rendered.
/// </summary>
public enum Samples{
	None,
	Samples2,
	Samples4,
	Samples8,
	Samples16,
	Samples32,
	RotatedDisc
}

/// <summary>
/// Member order sets the underlying values, starting from 0 with circle.
/// </summary>
public enum ObjectType_235C301{
		circle,
		cube,
		cylinder,
        FallenCylinder
};

public enum ItemObject_216C3_Java
{
    lobster,
    seaweed,
    starfish,
    jellyfish,
    fugu,
    seahorse,
    box,
    can,
    glass,
    recycle,
    none
};

/// <summary>
/// Names the axes x, y and z as the values 0, 1 and 2.
/// </summary>
public enum downAxis
{
    x,
    y,
    z
};

public enum CARD
{
    A,
    B,
    C,
    D
};

/// <summary>
/// With no access modifier these state enums are internal to their assembly, and the first member,
/// eNothing, is the default value of each.
/// </summary>
enum GameSTATE_208C2{
    eNothing,
    eSetup,
    eGuide,
    eTouchListner,
    eGood,
    eBad,
    eInputTouched,
    eEnd
}

enum GameSTATE_208C3_1{
    eNothing,
    eSetup,
    eStartStage,
    eTouchListner,
    eEnd
}

enum GameSTATE_208C3_2{
    eNothing,
    eSetup,
    eStartStage,
    eTouchListner,
    eEnd
}

enum GameSTATE_eps207C2{
    eNothing,
    eSetup,
    eStart,
    eReady,
    eTouchListner,
    eInputTouched,
    eStageEnd,
    eEnd
}

enum GameSTATE_eps207C3{
    eNothing,
    eSetup,
    eStart,
    eTouchListner,
    eInputTouched,
    eEnd
}
