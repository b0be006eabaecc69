/// <summary> Screens of the main scene, in the order of GGSceneUIManager's panels. </summary>
public enum GGGameState {
	GGS_MAIN_MENU_0,
	GGS_CHOOSE_LEVEL_1,
	GGS_CHOOSE_SUB_LEVEL_1_2,
	GGS_GAMERUNNING_2,
}

public enum CTGameRunningState {
	CRS_LEVEL_CHOOSING,
	CRS_GAMERUNNING,
}

/// <summary> State of the round on the game screen. </summary>
public enum GGCocktailRunState {
	GCRS_RUNNING,
	GCRS_PAUSED,
	GCRS_ENDED,
}

namespace GameDef {
}
