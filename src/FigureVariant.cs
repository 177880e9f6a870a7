/*
 * Builds the cell layout of each figure shape as a fresh FigureVariantStruct. The layout is a list
 * of FigurePos offsets around the (0,0) pivot cell, with +x to the right and +y up as the sketches
 * show, plus collider scale, color and, for shapes that turn, the form a rotation leads to.
 * GetFigureAtForm maps a FigureGroup.FigureForm value to its builder. The nextRotateForm links
 * close into cycles of two forms (lines, Z) or four (angles, T, P), and count_rotate_variants
 * holds the number of other forms in the cycle, 1 or 3. Cubes, Dot and X set no rotation link.
 */
using UnityEngine;
using MapCore;
public static class FigureVariant{
	/// <summary>
	/// Compares the form against each case in turn and calls the matching builder; a form with no
	/// case falls through and the method returns null, so callers must handle a null result. Each
	/// call builds a new object, so changing the returned list does not affect any other figure.
	/// </summary>
	public static FigureVariantStruct GetFigureAtForm(FigureGroup.FigureForm _form){
		FigureVariantStruct _fgVariant = null;
		if (_form == FigureGroup.FigureForm.CUBE_2x2)
			_fgVariant = Cube2x2();
		else if (_form == FigureGroup.FigureForm.CUBE_3x3)
			_fgVariant = Cube3x3();
		
		else if (_form == FigureGroup.FigureForm.LINE_5_VERTICAL)
			_fgVariant = Line_5_vertical();
		else if (_form == FigureGroup.FigureForm.LINE_4_VERTICAL)
			_fgVariant = Line_4_vertical();
		else if (_form == FigureGroup.FigureForm.LINE_3_VERTICAL)
			_fgVariant = Line_3_vertical();
		else if (_form == FigureGroup.FigureForm.LINE_2_VERTICAL)
			_fgVariant = Line_2_vertical();
		
		else if (_form == FigureGroup.FigureForm.LINE_5_HORISONTAL)
			_fgVariant = Line_5_horisontal();
		else if (_form == FigureGroup.FigureForm.LINE_4_HORISONTAL)
			_fgVariant = Line_4_horisontal();
		else if (_form == FigureGroup.FigureForm.LINE_3_HORISONTAL)
			_fgVariant = Line_3_horisontal();
		else if (_form == FigureGroup.FigureForm.LINE_2_HORISONTAL)
			_fgVariant = Line_2_horisontal();
		
		else if (_form == FigureGroup.FigureForm.ANGLE_3_LEFT)
			_fgVariant = Angle_3_left();
		else if (_form == FigureGroup.FigureForm.ANGLE_3_RIGHT)
			_fgVariant = Angle_3_right();
		else if (_form == FigureGroup.FigureForm.ANGLE_3_TOP)
			_fgVariant = Angle_3_top();
		else if (_form == FigureGroup.FigureForm.ANGLE_3_BOTTOM)
			_fgVariant = Angle_3_bottom();

		else if (_form == FigureGroup.FigureForm.ANGLE_4_LEFT)
			_fgVariant = Angle_4_left();
		else if (_form == FigureGroup.FigureForm.ANGLE_4_TOP)
			_fgVariant = Angle_4_top();
		else if (_form == FigureGroup.FigureForm.ANGLE_4_RIGHT)
			_fgVariant = Angle_4_right();
		else if (_form == FigureGroup.FigureForm.ANGLE_4_BOTTOM)
			_fgVariant = Angle_4_bottom();

		else if (_form == FigureGroup.FigureForm.DOT)
			_fgVariant = Dot();

		else if (_form == FigureGroup.FigureForm.T_LEFT)
			_fgVariant = Form_T_left();
		else if (_form == FigureGroup.FigureForm.T_TOP)
			_fgVariant = Form_T_top();
		else if (_form == FigureGroup.FigureForm.T_RIGHT)
			_fgVariant = Form_T_right();
		else if (_form == FigureGroup.FigureForm.T_BOTTOM)
			_fgVariant = Form_T_bottom();

		else if (_form == FigureGroup.FigureForm.Z_LEFT)
			_fgVariant = Form_Z_left();
		else if (_form == FigureGroup.FigureForm.Z_TOP)
			_fgVariant = Form_Z_top();

		else if (_form == FigureGroup.FigureForm.X)
			_fgVariant = Form_X();
		
		else if (_form == FigureGroup.FigureForm.P_LEFT)
			_fgVariant = Form_P_left();
		else if (_form == FigureGroup.FigureForm.P_TOP)
			_fgVariant = Form_P_top();
		else if (_form == FigureGroup.FigureForm.P_RIGHT)
			_fgVariant = Form_P_right();
		else if (_form == FigureGroup.FigureForm.P_BOTTOM)
			_fgVariant = Form_P_bottom();
	

		return _fgVariant;
	}
	
	// 1 0
	// 1 0 
	public static FigureVariantStruct Cube2x2(){
		// Each builder creates the struct, adds one FigurePos per occupied cell, then sets scale
		// and color. Add is called straight after construction, so the constructor must already
		// supply listFP.
		FigureVariantStruct data = new FigureVariantStruct();
		// Here (0,0) is the top-left cell and the square grows right to x=1 and down to y=-1, so
		// it is not centered on the pivot the way Cube3x3 is.
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(1,0));
		
		data.listFP.Add(new FigurePos(0,-1));
		data.listFP.Add(new FigurePos(1,-1));
		// Every builder in this class uses this same 1.55 by 1.55 collider scale and the LIME
		// color whatever the figure's size, so changing the look of all figures means editing each
		// builder.
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		return data;
	}
	// 5 5 5
	// 5 5 5 
	// 5 5 5 
	public static FigureVariantStruct Cube3x3(){
		FigureVariantStruct data = new FigureVariantStruct();
		// Nine cells from (-1,1) to (1,-1), centered on (0,0), so a quarter-turn would give the
		// same cells.
		data.listFP.Add(new FigurePos(-1,1));
		data.listFP.Add(new FigurePos(0,1));
		data.listFP.Add(new FigurePos(1,1));
		
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(1,0));
		
		data.listFP.Add(new FigurePos(-1,-1));
		data.listFP.Add(new FigurePos(0,-1));
		data.listFP.Add(new FigurePos(1,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		return data;
	}
	
	// 3
	// 3 
	public static FigureVariantStruct Line_2_vertical(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(0,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		// Vertical and horizontal lines of equal length point at each other, giving a two-form
		// cycle; count_rotate_variants is 1 because the cycle holds one other form.
		data.nextRotateForm = FigureGroup.FigureForm.LINE_2_HORISONTAL;
		data.count_rotate_variants = 1;
		return data;
	}
	// 0
	// 0 
	// 0 
	public static FigureVariantStruct Line_3_vertical(){
		FigureVariantStruct data = new FigureVariantStruct();
		// Centered on (0,0) with one cell above and one below; a quarter-turn about (0,0) gives
		// the cells of Line_3_horisontal.
		data.listFP.Add(new FigurePos(0,1));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(0,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.LINE_3_HORISONTAL;
		data.count_rotate_variants = 1;
		return data;
	}
	// 4
	// 4 
	// 4  
	// 4 
	public static FigureVariantStruct Line_4_vertical(){
		FigureVariantStruct data = new FigureVariantStruct();
		// Four cells cannot be centered on one cell: this line spans y=2 down to y=-1, one more
		// cell above the pivot than below. Its horizontal partner spans x=-2 to x=1, so turning
		// keeps (0,0) in place while the extra cell moves from the top to the left.
		data.listFP.Add(new FigurePos(0,2));
		data.listFP.Add(new FigurePos(0,1));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(0,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.LINE_4_HORISONTAL;
		data.count_rotate_variants = 1;
		return data;
	}
	// 5
	// 5 
	// 5  
	// 5  
	// 5
	public static FigureVariantStruct Line_5_vertical(){
		FigureVariantStruct data = new FigureVariantStruct();
		// Odd length, so the line is centered with two cells on each side of (0,0).
		data.listFP.Add(new FigurePos(0,2));
		data.listFP.Add(new FigurePos(0,1));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(0,-1));
		data.listFP.Add(new FigurePos(0,-2));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.LINE_5_HORISONTAL;
		data.count_rotate_variants = 1;
		return data;
	}
	
	// 0 0
	public static FigureVariantStruct Line_2_horisontal(){
		FigureVariantStruct data = new FigureVariantStruct();
		// Same two cells as Line_2_vertical after a quarter-turn: (0,0) stays put and (0,-1)
		// becomes (-1,0), the cell to its left.
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(-1,0));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.LINE_2_VERTICAL;
		data.count_rotate_variants = 1;
		return data;
	}
	// 0 0 0
	public static FigureVariantStruct Line_3_horisontal(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(1,0));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.LINE_3_VERTICAL;
		data.count_rotate_variants = 1;
		return data;
	}
	// 0 0 0 0
	public static FigureVariantStruct Line_4_horisontal(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-2,0));
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(1,0));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.LINE_4_VERTICAL;
		data.count_rotate_variants = 1;
		return data;
	}
	// 0 0 0 0 0
	public static FigureVariantStruct Line_5_horisontal(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-2,0));
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(1,0));
		data.listFP.Add(new FigurePos(2,0));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.LINE_5_VERTICAL;
		data.count_rotate_variants = 1;
		return data;
	}
	
	/// <summary>
	/// Corner of three cells: the pivot, the cell to its left and the cell below it. The Angle_3
	/// forms link left, top, right, bottom and back to left, each step a clockwise quarter-turn
	/// about (0,0) where (x,y) becomes (y,-x): here (-1,0) goes to (0,1) and (0,-1) goes to (-1,0),
	/// which are exactly Angle_3_top's cells.
	/// </summary>
	public static FigureVariantStruct Angle_3_left(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(0,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.ANGLE_3_TOP;
		data.count_rotate_variants = 3;
		return data;
	}
	/// <summary>
	/// Pivot with cells to the left and above; turning clockwise sends (-1,0) to (0,1) and (0,1) to
	/// (1,0), giving Angle_3_right.
	/// </summary>
	public static FigureVariantStruct Angle_3_top(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(0,1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.ANGLE_3_RIGHT;
		data.count_rotate_variants = 3;
		return data;
	}
	/// <summary>
	/// Pivot with cells above and to the right; the next turn gives right and below, which is
	/// Angle_3_bottom.
	/// </summary>
	public static FigureVariantStruct Angle_3_right(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(0,1));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(1,0));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.ANGLE_3_BOTTOM;
		data.count_rotate_variants = 3;
		return data;
	}
	/// <summary>
	/// Pivot with cells to the right and below; one more clockwise turn returns to Angle_3_left,
	/// closing the four-form cycle.
	/// </summary>
	public static FigureVariantStruct Angle_3_bottom(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(1,0));
		data.listFP.Add(new FigurePos(0,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.ANGLE_3_LEFT;
		data.count_rotate_variants = 3;
		return data;
	}
	
	/// <summary>
	/// A row of three from x=-1 to x=1 with an extra cell above its right end at (1,1). The Angle_4
	/// cycle runs left, top, right, bottom and back, each a clockwise quarter-turn about (0,0):
	/// (1,1) becomes (1,-1) and the row becomes a column, which is Angle_4_top.
	/// </summary>
	public static FigureVariantStruct Angle_4_left(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(1,0));
		data.listFP.Add(new FigurePos(1,1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.ANGLE_4_TOP;
		data.count_rotate_variants = 3;
		return data;
	}
	/// <summary>
	/// Column from y=1 to y=-1 with a foot at (1,-1); a clockwise turn gives the row plus (-1,-1)
	/// of Angle_4_right.
	/// </summary>
	public static FigureVariantStruct Angle_4_top(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(0,1));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(0,-1));
		data.listFP.Add(new FigurePos(1,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.ANGLE_4_RIGHT;
		data.count_rotate_variants = 3;
		return data;
	}
	/// <summary>
	/// Row from x=-1 to x=1 with an extra cell at (-1,-1) below its left end; the next turn gives
	/// the column plus (-1,1) of Angle_4_bottom.
	/// </summary>
	public static FigureVariantStruct Angle_4_right(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(1,0));
		data.listFP.Add(new FigurePos(-1,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.ANGLE_4_BOTTOM;
		data.count_rotate_variants = 3;
		return data;
	}
	/// <summary>
	/// Column from y=1 to y=-1 with (-1,1) beside its top; a clockwise turn sends (-1,1) to (1,1),
	/// back to Angle_4_left.
	/// </summary>
	public static FigureVariantStruct Angle_4_bottom(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-1,1));
		data.listFP.Add(new FigurePos(0,1));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(0,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.ANGLE_4_LEFT;
		data.count_rotate_variants = 3;
		return data;
	}
	
	// 0 
	public static FigureVariantStruct Dot(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(0,0));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		return data;
	}
	
	// 0 0 0
	//   0 
	public static FigureVariantStruct Form_T_bottom(){
		// The T forms link bottom, left, top, right and back to bottom, each a clockwise
		// quarter-turn about (0,0): this row with its stem at (0,-1) becomes a column with its arm
		// at (-1,0), which is Form_T_left.
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(1,0));
		data.listFP.Add(new FigurePos(0,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.T_LEFT;
		data.count_rotate_variants = 3;
		return data;
	}
	//   0
	// 0 0
	//   0
	public static FigureVariantStruct Form_T_left(){
		// Turning clockwise sends the arm (-1,0) to (0,1) and the column to a row, giving
		// Form_T_top.
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(0,1));
		data.listFP.Add(new FigurePos(0,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.T_TOP;
		data.count_rotate_variants = 3;
		return data;
	}
	//   0 
	// 0 0 0
	public static FigureVariantStruct Form_T_top(){
		// Row of three with the stem at (0,1); next in the cycle is Form_T_right.
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(1,0));
		data.listFP.Add(new FigurePos(0,1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.T_RIGHT;
		data.count_rotate_variants = 3;
		return data;
	}
	// 0 
	// 0 0 
	// 0
	public static FigureVariantStruct Form_T_right(){
		// Column with its arm at (1,0); a clockwise turn sends (1,0) to (0,-1), giving
		// Form_T_bottom and closing the cycle.
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(0,1));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(0,-1));
		data.listFP.Add(new FigurePos(1,0));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.T_BOTTOM;
		data.count_rotate_variants = 3;
		return data;
	}
	
	// 0 0 
	//   0 0
	public static FigureVariantStruct Form_Z_left(){
		// The two Z forms make a two-form cycle, so count_rotate_variants is 1. Turning these
		// cells clockwise about (0,0) gives (0,1), (0,0), (-1,0) and (-1,-1), the set built by
		// Form_Z_top.
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(0,-1));
		data.listFP.Add(new FigurePos(1,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.Z_TOP;
		data.count_rotate_variants = 1;
		return data;
	}
	//   0 
	// 0 0 
	// 0 
	public static FigureVariantStruct Form_Z_top(){
		// The vertical Z. Its link returns to Form_Z_left, whose cells lie one row lower than a
		// plain clockwise turn of these cells would give.
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(0,1));
		data.listFP.Add(new FigurePos(-1,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.Z_LEFT;
		data.count_rotate_variants = 1;
		return data;
	}
	
	//   0
	// 0 0 0
	//   0
	public static FigureVariantStruct Form_X(){
		// Plus shape: the pivot and its four neighbours, so a quarter-turn gives the same cells.
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(0,1));
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(1,0));
		data.listFP.Add(new FigurePos(0,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		return data;
	}
	
	/// <summary>
	/// The P forms are five-cell U shapes. P_left is the column x=0 with arms at (-1,1) and
	/// (-1,-1), open to the left. Each step in the cycle is a clockwise quarter-turn about (0,0):
	/// (-1,1) becomes (1,1) and (-1,-1) becomes (-1,1), giving the upward-open P_top.
	/// </summary>
	public static FigureVariantStruct Form_P_left(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-1,1));
		data.listFP.Add(new FigurePos(0,1));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(0,-1));
		data.listFP.Add(new FigurePos(-1,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.P_TOP;
		data.count_rotate_variants = 3;
		return data;
	}
	/// <summary>
	/// Row y=0 with arms at (-1,1) and (1,1), open upward; next comes Form_P_right.
	/// </summary>
	public static FigureVariantStruct Form_P_top(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-1,1));
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(1,0));
		data.listFP.Add(new FigurePos(1,1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.P_RIGHT;
		data.count_rotate_variants = 3;
		return data;
	}
	/// <summary>
	/// Column x=0 with arms at (1,1) and (1,-1), open to the right; next comes Form_P_bottom.
	/// </summary>
	public static FigureVariantStruct Form_P_right(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(1,1));
		data.listFP.Add(new FigurePos(0,1));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(0,-1));
		data.listFP.Add(new FigurePos(1,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.P_BOTTOM;
		data.count_rotate_variants = 3;
		return data;
	}
	/// <summary>
	/// Row y=0 with arms at (-1,-1) and (1,-1), open downward; its link back to P_LEFT closes the
	/// four-form cycle.
	/// </summary>
	public static FigureVariantStruct Form_P_bottom(){
		FigureVariantStruct data = new FigureVariantStruct();
		data.listFP.Add(new FigurePos(-1,-1));
		data.listFP.Add(new FigurePos(-1,0));
		data.listFP.Add(new FigurePos(0,0));
		data.listFP.Add(new FigurePos(1,0));
		data.listFP.Add(new FigurePos(1,-1));
		data.scaleColl2D = new Vector2(1.55f,1.55f);
		data.colorFigure = ColorNode.LIME;
		data.nextRotateForm = FigureGroup.FigureForm.P_LEFT;
		data.count_rotate_variants = 3;
		return data;
	}
	
}
