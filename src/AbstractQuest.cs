/*
 * Base for quest handlers tied to one quest id: item() fetches that QuestItem from GameModel on
 * every call, and reset clears the current tier only if it is not completed in this run.
 */
using System;
using UnityEngine;
public class AbstractQuest{
    private Int32 __id;
    public AbstractQuest(Int32 id){
        __id = id;
    }
    protected QuestItem item(){
        return GameModel.GetInstance().quest.getItemById(__id);
    }
    public virtual void reset(){
        if (item().isCompleteInGame() == false){
            item().resetCurentTier();
        }
    }
}
