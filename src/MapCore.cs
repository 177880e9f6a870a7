using UnityEngine;
using System.Collections.Generic;

namespace MapCore {
	public enum ColorNode {NUll, LIME}
	// value = cells a side
	public enum MapSize { MAP_6x6 = 6, MAP_7x7 = 7, MAP_8x8 = 8, MAP_9x9 = 9, MAP_10x10 = 10 }

	/// <summary>
	/// Sets up the field of a game (level or arcade), deals the pieces and keeps the cell sprites;
	/// reached through the static myAddress set in Awake.
	/// </summary>
	public class MapCore : MonoBehaviour {
		public static MapCore myAddress;
		// cells a side of the current field
		public static int NumberCellsDiagonal;
		public static MapSize currentMapSize;

		public List<SpriteFragmentFigure> listSpriteFragmentFigure = new List<SpriteFragmentFigure>();

		void Awake () {
			myAddress = this;
		}

		public Sprite GetSpriteByColor(ColorNode color){
			SpriteFragmentFigure fragment = GetFragmentByColor(color);
			return fragment != null ? fragment.Big_Sprite : null;
		}

		public Sprite GetSmallSpriteByColor(ColorNode color){
			SpriteFragmentFigure fragment = GetFragmentByColor(color);
			return fragment != null ? fragment.Small_Sprite : null;
		}

		SpriteFragmentFigure GetFragmentByColor(ColorNode color){
			string name = color.ToString();
			foreach (SpriteFragmentFigure fragment in listSpriteFragmentFigure){
				if (fragment.Name == name)
					return fragment;
			}
			return null;
		}

		public void SetCreateLevel(Level level){
			SetMapSize(level.mapSize);
			GeneratorMap.GetInstance().CreateMap(level.mapSize, level.listWalls, level.listFrozenBlocks);

			// Stars earned on this level before
			int countStar = CountStarManager.GetCountStar(ManagerDataLevel.myAddress.GetCurrentNameLPack(), GameCore.myAddress.currentIdLevel);
			MenuCore.myAddress.SettDffProgressLevel(countStar);
		}

		public void SetCreateLevelArcade(){
			SetMapSize(MapSize.MAP_10x10);
			GeneratorMap.GetInstance().CreateMap(MapSize.MAP_10x10, new List<FigurePos>(), new List<FigurePos>());
		}

		void SetMapSize(MapSize size){
			currentMapSize = size;
			NumberCellsDiagonal = (int)size;
			ManegerPlayingField.myAddress.SetSizeField(size);
		}

		// A new set of three pieces
		public void GenerateFigureInGame(){
			GeneratorMap generator = GeneratorMap.GetInstance();
			InitRandomFigure(generator.figure_group_left);
			InitRandomFigure(generator.figure_group_bottom);
			InitRandomFigure(generator.figure_group_right);
			generator.count_figure_candidate = 3;
		}

		void InitRandomFigure(FigureGroup group){
			int countForm = System.Enum.GetValues(typeof(FigureGroup.FigureForm)).Length;
			// 0 is NONE
			FigureGroup.FigureForm form = (FigureGroup.FigureForm)Random.Range(1, countForm);
			// Build reads the colour, so it is set before InitFigure
			group.currentColorNode = FigureVariant.GetFigureAtForm(form).colorFigure;
			group.InitFigure(form);
		}

		// Leaving a game for the menus
		public void ClearTheField(){
			GeneratorMap.GetInstance().DestroyMap();
		}
	}
}
