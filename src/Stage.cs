/*
 * Holds 50 stage layouts, each a 5x5 grid of true/false cells, plus a text label and a difficulty
 * for each one, and hands them out by 1-based stage number. The constructor sizes the shared
 * arrays and marks the true cells in fifty separate 5x5 fields. Start then fills the labels and
 * difficulties and copies every field into one three-dimensional array, reversing the first index
 * as it goes. Every getter except getStageMaxNum reads data that only Start fills.
 */
using UnityEngine;
using System.Collections.Generic;//List使うなら必要

public class Stage : MonoBehaviour {
	/// <summary>
	/// Members take the values 0 (VeryEasy) through 6 (Extreme) in the order listed. VeryEasy,
	/// being 0, is also what every stageDifficulty entry holds until setStageDitail assigns it.
	/// </summary>
	public enum Difficulty{	VeryEasy, Easy, Normal, Careful, Hard, VeryHard, Extreme}
	
	/// <summary>
	/// Set to 50 in the constructor; it sizes all three arrays below and bounds the copy loop in
	/// Start.
	/// </summary>
	int stageMaxNum;
	/// <summary>
	/// Combined layout store indexed [first, second, stage-1]; each cell stays false until Start
	/// copies the matching field into it.
	/// </summary>
	bool[,,] stage;
	/// <summary>
	/// Label per stage at index stage-1; entries stay null until setStageDitail runs from Start.
	/// </summary>
	string[] stageDitail;
	/// <summary>
	/// Difficulty per stage at index stage-1, filled by setStageDitail together with stageDitail.
	/// </summary>
	Difficulty[] stageDifficulty;

	/// <summary>
	/// One 5x5 grid per stage, all cells false at creation; the constructor sets the true cells,
	/// and Start reads each cell once through the switch on the stage number.
	/// </summary>
	bool[,] stage_1 = (new bool[5,5]); bool[,] stage_2 = (new bool[5,5]); bool[,] stage_3 = (new bool[5,5]); bool[,] stage_4 = (new bool[5,5]); 
	bool[,] stage_5 = (new bool[5,5]); bool[,] stage_6 = (new bool[5,5]); bool[,] stage_7 = (new bool[5,5]); bool[,] stage_8 = (new bool[5,5]); 
	bool[,] stage_9 = (new bool[5,5]); bool[,] stage_10 = (new bool[5,5]);

	bool[,] stage_11 = (new bool[5,5]); bool[,] stage_12 = (new bool[5,5]); bool[,] stage_13 = (new bool[5,5]); bool[,] stage_14 = (new bool[5,5]); 
	bool[,] stage_15 = (new bool[5,5]); bool[,] stage_16 = (new bool[5,5]); bool[,] stage_17 = (new bool[5,5]); bool[,] stage_18 = (new bool[5,5]); 
	bool[,] stage_19 = (new bool[5,5]); bool[,] stage_20 = (new bool[5,5]);

	bool[,] stage_21 = (new bool[5,5]); bool[,] stage_22 = (new bool[5,5]); bool[,] stage_23 = (new bool[5,5]); bool[,] stage_24 = (new bool[5,5]); 
	bool[,] stage_25 = (new bool[5,5]); bool[,] stage_26 = (new bool[5,5]); bool[,] stage_27 = (new bool[5,5]); bool[,] stage_28 = (new bool[5,5]);
	bool[,] stage_29 = (new bool[5,5]); bool[,] stage_30 = (new bool[5,5]);
	bool[,] stage_31 = (new bool[5,5]);	bool[,] stage_32 = (new bool[5,5]);	bool[,] stage_33 = (new bool[5,5]);	bool[,] stage_34 = (new bool[5,5]);
	bool[,] stage_35 = (new bool[5,5]);	bool[,] stage_36 = (new bool[5,5]);	bool[,] stage_37 = (new bool[5,5]);	bool[,] stage_38 = (new bool[5,5]);
	bool[,] stage_39 = (new bool[5,5]);	bool[,] stage_40 = (new bool[5,5]);
	bool[,] stage_41 = (new bool[5,5]);	bool[,] stage_42 = (new bool[5,5]);	bool[,] stage_43 = (new bool[5,5]);	bool[,] stage_44 = (new bool[5,5]);
	bool[,] stage_45 = (new bool[5,5]);	bool[,] stage_46 = (new bool[5,5]);	bool[,] stage_47 = (new bool[5,5]);	bool[,] stage_48 = (new bool[5,5]);
	bool[,] stage_49 = (new bool[5,5]);	bool[,] stage_50 = (new bool[5,5]);	

	/// <summary>
	/// Runs when the component instance is created, before Start. It only allocates and marks
	/// cells, leaving the labels, difficulties and combined array to Start. The count of true cells
	/// per grid never decreases along the list, from 2 in stage_1 to 11 in each of stage_46 through
	/// stage_50.
	/// </summary>
	public Stage()
	{
		stageMaxNum = 50;
		// The stage number is the last dimension, so one stage's layout is the 25 cells that share
		// one third index.
		stage = new bool[5,5,stageMaxNum];
		stageDitail = new string[stageMaxNum];
		stageDifficulty = new Difficulty[stageMaxNum];

		// The chained assignment sets every listed cell to true, and any cell not named stays
		// false, so each such line fully defines its grid.
		stage_1[1,2] = stage_1[3,2] = true;
		
		stage_2[2,0] = stage_2[2,2] = stage_2[2,4]  = true;

		stage_3[1,1] = stage_3[1,4] = stage_3[3,2]  = true;

		stage_4[1,2] = stage_4[3,0] = stage_4[3,2] = stage_4[3,3]  = true;
		
		stage_5[0,3] = stage_5[1,0] = stage_5[3,1] = stage_5[3,3]  = true;

		stage_6[0,2] = stage_6[2,2] = stage_6[3,2] = stage_6[4,2]  = true;

        stage_7[0,2] = stage_7[2,1] = stage_7[2,3] = stage_7[4,1] = stage_7[4,3]  = true;

        stage_8[0,0] = stage_8[1,2] = stage_8[2,4] = stage_8[3,1] = stage_8[4,0]  = true;

        stage_9[0,1] = stage_9[0,3] = stage_9[2,1] = stage_9[3,2] = stage_9[3,3]  = true;

        stage_10[0,1] = stage_10[1,3] = stage_10[2,1] = stage_10[3,3] = stage_10[4,1]  = true;

        stage_11[1,1] = stage_11[1,3] = stage_11[3,1] = stage_11[3,3] = stage_11[4,1] = stage_11[4,3]  = true;

        stage_12[0,2] = stage_12[1,1] = stage_12[1,3] = stage_12[3,1] = stage_12[3,3] = stage_12[4,2]  = true;

        stage_13[0,1] = stage_13[0,3] = stage_13[2,0] = stage_13[2,4] = stage_13[4,1] = stage_13[4,3]  = true;

        stage_14[0,2] = stage_14[1,0] = stage_14[1,4] = stage_14[2,2] = stage_14[3,0] = stage_14[3,4]  = true;

        stage_15[1,2] = stage_15[2,0] = stage_15[2,2] = stage_15[2,4] = stage_15[3,1] = stage_15[3,3]  = true;

        stage_16[0,1] = stage_16[0,3] = stage_16[1,2] = stage_16[3,1] = stage_16[3,3] = stage_16[4,1] = stage_16[4,3]  = true;

		stage_17[0,1] = stage_17[0,3] = stage_17[1,0] = stage_17[1,4] = stage_17[2,2] = stage_17[4,1] = stage_17[4,3]  = true;

        stage_18[0,0] = stage_18[0,2] = stage_18[0,4] = stage_18[2,1] = stage_18[2,2] = stage_18[2,3] = stage_18[4,2]  = true;

        stage_19[0,1] = stage_19[0,2] = stage_19[0,3] = stage_19[3,0] = stage_19[3,2] = stage_19[3,4] = stage_19[4,2]  = true;

        stage_20[0,2] = stage_20[1,0] = stage_20[1,4] = stage_20[2,2] = stage_20[3,1] = stage_20[3,3] = stage_20[4,2]  = true;

        stage_21[0,0] = stage_21[0,4] = stage_21[1,3] = stage_21[3,1] = stage_21[3,3] = stage_21[4,0] = stage_21[4,4]  = true;

		stage_22[0,0] = stage_22[0,1] = stage_22[0,3] = stage_22[0,4] = stage_22[4,0] = stage_22[4,1] = stage_22[4,3] = stage_22[4,4]  = true;

        stage_23[0,2] = stage_23[1,1] = stage_23[1,3] = stage_23[2,0] = stage_23[2,4] = stage_23[3,1] = stage_23[3,3] = stage_23[4,2]  = true;

        stage_24[0,1] = stage_24[0,3] = stage_24[1,0] = stage_24[1,4] = stage_24[3,0] = stage_24[3,4] = stage_24[4,1] = stage_24[4,3]  = true;

        stage_25[0,0] = stage_25[0,4] = stage_25[1,1] = stage_25[1,3] = stage_25[3,1] = stage_25[3,3] = stage_25[4,0] = stage_25[4,4]  = true;

        stage_26[0,2] = stage_26[1,1] = stage_26[1,3] = stage_26[2,2] = stage_26[3,0] = stage_26[3,2] = stage_26[3,4] = stage_26[4,2]  = true;

        stage_27[0,0] = stage_27[0,4] = stage_27[1,1] = stage_27[1,4] = stage_27[3,0] = stage_27[3,3] = stage_27[4,0] = stage_27[4,4]  = true;

        stage_28[0,2] = stage_28[0,3] = stage_28[1,0] = stage_28[1,1] = stage_28[1,4] = stage_28[2,4] = stage_28[3,0] = stage_28[4,2]  = true;

        stage_29[0,0] = stage_29[0,2] = stage_29[0,4] = stage_29[2,0] = stage_29[2,2] = stage_29[2,4] = stage_29[4,0] = stage_29[4,2] = stage_29[4,4]  = true;

        stage_30[0,1] = stage_30[0,2] = stage_30[0,3] = stage_30[2,1] = stage_30[2,2] = stage_30[2,3] = stage_30[4,1] = stage_30[4,2] = stage_30[4,3]  = true;

        stage_31[0,0] = stage_31[1,0] = stage_31[1,2] = stage_31[1,3] = stage_31[1,4] = stage_31[2,0] = stage_31[3,3] = stage_31[4,0] = stage_31[4,3]  = true;

        stage_32[0,2] = stage_32[1,1] = stage_32[1,3] = stage_32[2,0] = stage_32[2,2] = stage_32[2,4] = stage_32[3,1] = stage_32[3,3] = stage_32[4,2]  = true;

        stage_33[0,2] = stage_33[1,1] = stage_33[1,3] = stage_33[2,2] = stage_33[3,1] = stage_33[3,3] = stage_33[4,0] = stage_33[4,2] = stage_33[4,4]  = true;

        stage_34[0,0] = stage_34[0,4] = stage_34[1,1] = stage_34[1,3] = stage_34[2,2] = stage_34[3,0] = stage_34[3,4] = stage_34[4,1] = stage_34[4,3]  = true;

        stage_35[0,2] = stage_35[0,3] = stage_35[0,4] = stage_35[1,1] = stage_35[2,3] = stage_35[2,4] = stage_35[3,0] = stage_35[3,2] = stage_35[4,4]  = true;

        stage_36[0,0] = stage_36[0,1] = stage_36[0,3] = stage_36[1,0] = stage_36[1,3] = stage_36[1,4] = stage_36[3,1] = stage_36[3,3] = stage_36[4,1]  = true;

        stage_37[0,0] = stage_37[0,4] = stage_37[1,0] = stage_37[1,4] = stage_37[2,0] = stage_37[2,4] = stage_37[3,0] = stage_37[3,4] = stage_37[4,0] = stage_37[4,4]  = true;

        stage_38[0,1] = stage_38[0,3] = stage_38[1,0] = stage_38[1,4] = stage_38[2,0] = stage_38[2,4] = stage_38[3,0] = stage_38[3,4] = stage_38[4,1] = stage_38[4,3]  = true;

        stage_39[0,0] = stage_39[0,2] = stage_39[0,4] = stage_39[1,1] = stage_39[1,3] = stage_39[3,1] = stage_39[3,3] = stage_39[4,0] = stage_39[4,2] = stage_39[4,4]  = true;

        stage_40[0,1] = stage_40[0,2] = stage_40[0,3] = stage_40[2,1] = stage_40[2,3] = stage_40[3,0] = stage_40[3,4] = stage_40[4,1] = stage_40[4,2] = stage_40[4,3]  = true;

        stage_41[0,1] = stage_41[1,0] = stage_41[1,1] = stage_41[1,3] = stage_41[1,4] = stage_41[3,0] = stage_41[3,1] = stage_41[3,3] = stage_41[3,4] = stage_41[4,3]  = true;

        stage_42[0,0] = stage_42[0,3] = stage_42[0,4] = stage_42[1,0] = stage_42[1,4] = stage_42[3,0] = stage_42[3,4] = stage_42[4,0] = stage_42[4,1] = stage_42[4,4]  = true;

        stage_43[0,2] = stage_43[1,1] = stage_43[1,2] = stage_43[1,3] = stage_43[3,0] = stage_43[3,4] = stage_43[4,0] = stage_43[4,1] = stage_43[4,3] = stage_43[4,4]  = true;

        stage_44[0,1] = stage_44[0,3] = stage_44[1,0] = stage_44[1,4] = stage_44[2,1] = stage_44[3,0] = stage_44[3,2] = stage_44[3,4] = stage_44[4,0] = stage_44[4,4]  = true;

        stage_45[0,1] = stage_45[0,2] = stage_45[0,4] = stage_45[1,0] = stage_45[1,1] = stage_45[2,4] = stage_45[3,0] = stage_45[3,2] = stage_45[4,2] = stage_45[4,4]  = true;

        stage_46[0,0] = stage_46[0,1] = stage_46[0,3] = stage_46[0,4] = stage_46[1,0] = stage_46[1,2] = stage_46[1,4] = stage_46[2,2] = stage_46[3,1] = stage_46[3,3] = stage_46[4,2]  = true;

        stage_47[0,1] = stage_47[0,2] = stage_47[0,3] = stage_47[1,2] = stage_47[2,1] = stage_47[2,3] = stage_47[3,0] = stage_47[3,2] = stage_47[3,4] = stage_47[4,1] = stage_47[4,3]  = true;

        stage_48[0,1] = stage_48[0,3] = stage_48[1,0] = stage_48[1,2] = stage_48[1,4] = stage_48[2,1] = stage_48[2,2] = stage_48[2,3] = stage_48[4,0] = stage_48[4,2] = stage_48[4,4]  = true;

        stage_49[0,1] = stage_49[0,3] = stage_49[1,1] = stage_49[1,3] = stage_49[2,2] = stage_49[3,0] = stage_49[3,1] = stage_49[3,3] = stage_49[3,4] = stage_49[4,1] = stage_49[4,3]  = true;

        stage_50[0,0] = stage_50[0,2] = stage_50[0,4] = stage_50[1,1] = stage_50[1,3] = stage_50[2,2] = stage_50[3,1] = stage_50[3,3] = stage_50[4,0] = stage_50[4,2] = stage_50[4,4]  = true;
	
	}

	//ステージ数格納
	public int getStageMaxNum()
	{
		// Valid right after construction, unlike the other getters, because the constructor sets
		// this value.
		return stageMaxNum;
	}

	//各ステージのマス宮情報格納
	public bool[,] getStageInfo(int choiceStageNum)
	{
		// Returns a new 5x5 array rather than a view, so the caller can change it without altering
		// the stored layout. choiceStageNum is 1-based: 0 or any value above 50 throws
		// IndexOutOfRangeException at the indexing below.
		bool[,] tmpStage = new bool[5,5];
		for(int i=0; i<5; i++)
		{
			for(int j=0; j<5; j++)
			{
				// For stage 1, tmpStage[i,j] comes from stage[i,j,0], which Start filled from
				// stage_1[4-i,j]; before Start every cell read here is false.
				tmpStage[i,j] = stage[i,j,choiceStageNum-1];
			}
		}	

		return tmpStage;
	}
	
	//各ステージ名前格納
	public string getStageDitail(int choiceStageNum)
	{
		// Uses the same 1-based numbering as getStageInfo: choiceStageNum 5 reads index 4 and
		// returns "(3-2)". Before Start has run it returns null.
		return stageDitail[choiceStageNum-1];
	}

	//ステージの難易度格納
	public Difficulty getStageDifficulty(int choiceStageNum)
	{
		// Uses the same 1-based numbering; stage 46 reads index 45 and returns Extreme. Before
		// Start, every stage reports VeryEasy, the enum's zero value.
		return stageDifficulty[choiceStageNum-1];
	}

	//ステージ情報の詳細を格納:選んだステージ番号を出すための詳細文ステージ情報
	void setStageDitail()
	{
		// Labels are written as (group-position). Group n holds n stages for n from 1 to 9, which
		// fills indices 0 through 44, since 1+2+...+9 = 45. Group 10 holds the last five, indices
		// 45 to 49. Index and stage number differ by one, so stage 1 is index 0.
		stageDitail[0] = "(1-1)";
		stageDifficulty[0] = Difficulty.VeryEasy;

		stageDitail[1] = "(2-1)";
		stageDifficulty[1] = Difficulty.VeryEasy;

		stageDitail[2] = "(2-2)";
		stageDifficulty[2] = Difficulty.Easy;

		stageDitail[3] = "(3-1)";
		stageDifficulty[3] = Difficulty.Easy;

		stageDitail[4] = "(3-2)";
		stageDifficulty[4] = Difficulty.Easy;

		stageDitail[5] = "(3-3)";
		stageDifficulty[5] = Difficulty.Easy;

		stageDitail[6] = "(4-1)";
		stageDifficulty[6] = Difficulty.VeryEasy;

		stageDitail[7] = "(4-2)";
		stageDifficulty[7] = Difficulty.Easy;

		stageDitail[8] = "(4-3)";
		stageDifficulty[8] = Difficulty.Easy;

		stageDitail[9] = "(4-4)";
		stageDifficulty[9] = Difficulty.Normal;

		stageDitail[10] = "(5-1)";
		stageDifficulty[10] = Difficulty.Easy;

		stageDitail[11] = "(5-2)";
		stageDifficulty[11] = Difficulty.Easy;

		stageDitail[12] = "(5-3)";
		stageDifficulty[12] = Difficulty.Normal;

		stageDitail[13] = "(5-4)";
		stageDifficulty[13] = Difficulty.Normal;

		stageDitail[14] = "(5-5)";
		stageDifficulty[14] = Difficulty.Careful;

		stageDitail[15] = "(6-1)";
		stageDifficulty[15] = Difficulty.Easy;

		stageDitail[16] = "(6-2)";
		stageDifficulty[16] = Difficulty.Normal;

		stageDitail[17] = "(6-3)";
		stageDifficulty[17] = Difficulty.Normal;

		stageDitail[18] = "(6-4)";
		stageDifficulty[18] = Difficulty.Careful;

		stageDitail[19] = "(6-5)";
		stageDifficulty[19] = Difficulty.Careful;

		stageDitail[20] = "(6-6)";
		stageDifficulty[20] = Difficulty.Hard;

		stageDitail[21] = "(7-1)";
		stageDifficulty[21] = Difficulty.Easy;

		stageDitail[22] = "(7-2)";
		stageDifficulty[22] = Difficulty.Normal;

		stageDitail[23] = "(7-3)";
		stageDifficulty[23] = Difficulty.Normal;

		stageDitail[24] = "(7-4)";
		stageDifficulty[24] = Difficulty.Careful;

		stageDitail[25] = "(7-5)";
		stageDifficulty[25] = Difficulty.Careful;

		stageDitail[26] = "(7-6)";
		stageDifficulty[26] = Difficulty.Careful;

		stageDitail[27] = "(7-7)";
		stageDifficulty[27] = Difficulty.Hard;


		stageDitail[28] = "(8-1)";
		stageDifficulty[28] = Difficulty.VeryEasy;

		stageDitail[29] = "(8-2)";
		stageDifficulty[29] = Difficulty.Easy;

		stageDitail[30] = "(8-3)";
		stageDifficulty[30] = Difficulty.Normal;

		stageDitail[31] = "(8-4)";
		stageDifficulty[31] = Difficulty.Careful;

		stageDitail[32] = "(8-5)";
		stageDifficulty[32] = Difficulty.Careful;

		stageDitail[33] = "(8-6)";
		stageDifficulty[33] = Difficulty.Hard;

		stageDitail[34] = "(8-7)";
		stageDifficulty[34] = Difficulty.Hard;

		stageDitail[35] = "(8-8)";
		stageDifficulty[35] = Difficulty.VeryHard;

		stageDitail[36] = "(9-1)";
		stageDifficulty[36] = Difficulty.Easy;

		stageDitail[37] = "(9-2)";
		stageDifficulty[37] = Difficulty.Normal;

		stageDitail[38] = "(9-3)";
		stageDifficulty[38] = Difficulty.Careful;

		stageDitail[39] = "(9-4)";
		stageDifficulty[39] = Difficulty.Careful;

		stageDitail[40] = "(9-5)";
		stageDifficulty[40] = Difficulty.Hard;

		stageDitail[41] = "(9-6)";
		stageDifficulty[41] = Difficulty.Hard;

		stageDitail[42] = "(9-7)";
		stageDifficulty[42] = Difficulty.Hard;

		stageDitail[43] = "(9-8)";
		stageDifficulty[43] = Difficulty.VeryHard;

		stageDitail[44] = "(9-9)";
		stageDifficulty[44] = Difficulty.VeryHard;

		// Group 10 stops at five entries because stageMaxNum caps the arrays at 50, and all five
		// are Extreme.
		stageDitail[45] = "(10-1)";
		stageDifficulty[45] = Difficulty.Extreme;

		stageDitail[46] = "(10-2)";
		stageDifficulty[46] = Difficulty.Extreme;

		stageDitail[47] = "(10-3)";
		stageDifficulty[47] = Difficulty.Extreme;

		stageDitail[48] = "(10-4)";
		stageDifficulty[48] = Difficulty.Extreme;

		stageDitail[49] = "(10-5)";
		stageDifficulty[49] = Difficulty.Extreme;
	}

	/// <summary>
	/// Must run before getStageInfo, getStageDitail or getStageDifficulty return real data. It
	/// fills the labels and difficulties first, then the combined grid array.
	/// </summary>
	void Start () {

		// Writes indices 0 to 49 directly, so it depends on the constructor having sized the
		// arrays to stageMaxNum.
		setStageDitail();

		// The three loops visit every cell of every stage, 5 x 5 x 50 = 1250 copies. The stage
		// number k is innermost and 1-based to match the field names, and k-1 turns it into the
		// array index.
		for(int i=0; i<5; i++)
		{
			for(int j=0; j<5; j++)
			{
				for(int k=1; k<=stageMaxNum; k++)
				{
					switch(k)
					{
					// Each case reads row 4-i of its own field, so the first index is reversed
					// while the second is kept. For example, stage_5[0,3] lands in stage[4,3,4]
					// and stage_5[3,1] in stage[1,1,4].
					case 1:stage[i,j,k-1] = stage_1[4-i,j]; break;
					case 2:stage[i,j,k-1] = stage_2[4-i,j]; break;
					case 3:stage[i,j,k-1] = stage_3[4-i,j]; break;
					case 4:stage[i,j,k-1] = stage_4[4-i,j]; break;
					case 5:stage[i,j,k-1] = stage_5[4-i,j]; break;
					case 6:stage[i,j,k-1] = stage_6[4-i,j]; break;
					case 7:stage[i,j,k-1] = stage_7[4-i,j]; break;
					case 8:stage[i,j,k-1] = stage_8[4-i,j]; break;
					case 9:stage[i,j,k-1] = stage_9[4-i,j]; break;
					case 10:stage[i,j,k-1] = stage_10[4-i,j]; break;

					case 11:stage[i,j,k-1] = stage_11[4-i,j]; break;
					case 12:stage[i,j,k-1] = stage_12[4-i,j]; break;
					case 13:stage[i,j,k-1] = stage_13[4-i,j]; break;
					case 14:stage[i,j,k-1] = stage_14[4-i,j]; break;
					case 15:stage[i,j,k-1] = stage_15[4-i,j]; break;
					case 16:stage[i,j,k-1] = stage_16[4-i,j]; break;
					case 17:stage[i,j,k-1] = stage_17[4-i,j]; break;
					case 18:stage[i,j,k-1] = stage_18[4-i,j]; break;
					case 19:stage[i,j,k-1] = stage_19[4-i,j]; break;
					case 20:stage[i,j,k-1] = stage_20[4-i,j]; break;

					case 21:stage[i,j,k-1] = stage_21[4-i,j]; break;
					case 22:stage[i,j,k-1] = stage_22[4-i,j]; break;
					case 23:stage[i,j,k-1] = stage_23[4-i,j]; break;
					case 24:stage[i,j,k-1] = stage_24[4-i,j]; break;
					case 25:stage[i,j,k-1] = stage_25[4-i,j]; break;
					case 26:stage[i,j,k-1] = stage_26[4-i,j]; break;
					case 27:stage[i,j,k-1] = stage_27[4-i,j]; break;
					case 28:stage[i,j,k-1] = stage_28[4-i,j]; break;
					case 29:stage[i,j,k-1] = stage_29[4-i,j]; break;
					case 30:stage[i,j,k-1] = stage_30[4-i,j]; break;
	
					case 31:stage[i,j,k-1] = stage_31[4-i,j]; break;
					case 32:stage[i,j,k-1] = stage_32[4-i,j]; break;
					case 33:stage[i,j,k-1] = stage_33[4-i,j]; break;
					case 34:stage[i,j,k-1] = stage_34[4-i,j]; break;
					case 35:stage[i,j,k-1] = stage_35[4-i,j]; break;
					case 36:stage[i,j,k-1] = stage_36[4-i,j]; break;
					case 37:stage[i,j,k-1] = stage_37[4-i,j]; break;
					case 38:stage[i,j,k-1] = stage_38[4-i,j]; break;
					case 39:stage[i,j,k-1] = stage_39[4-i,j]; break;
					case 40:stage[i,j,k-1] = stage_40[4-i,j]; break;

					case 41:stage[i,j,k-1] = stage_41[4-i,j]; break;
					case 42:stage[i,j,k-1] = stage_42[4-i,j]; break;
					case 43:stage[i,j,k-1] = stage_43[4-i,j]; break;
					case 44:stage[i,j,k-1] = stage_44[4-i,j]; break;
					case 45:stage[i,j,k-1] = stage_45[4-i,j]; break;
					case 46:stage[i,j,k-1] = stage_46[4-i,j]; break;
					case 47:stage[i,j,k-1] = stage_47[4-i,j]; break;
					case 48:stage[i,j,k-1] = stage_48[4-i,j]; break;
					case 49:stage[i,j,k-1] = stage_49[4-i,j]; break;
					case 50:stage[i,j,k-1] = stage_50[4-i,j]; break;
					// Only reached if k exceeds 50, which needs stageMaxNum raised without a
					// matching field and case. That stage's cells then stay false after the log.
					default :			Debug.Log("error");break;
					}
				}
			}
		}
	}
	
	void Update () 
	{
	}
}
