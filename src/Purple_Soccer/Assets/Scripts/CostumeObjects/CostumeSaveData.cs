/*
 * Serializable record of one costume id, which can be built empty or with an id.
 */
using System;

[Serializable]
public class CostumeSaveData {

	public int id{get; set;} // from CostumeDatabase

    public CostumeSaveData (int id) {
        this.id = id;
    }

    public CostumeSaveData () {
    }
}
