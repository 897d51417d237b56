/*
 * Logs each evaluation and returns the base success condition's result unchanged.
 */
using UnityEngine;
using SimpleAI.Planning;

public class PAtrolNodeSuccess : ReachedGoalNode_SuccessCondition
{

    public override bool Evaluate(Node currentNode)
    {
        Debug.Log("eval node");
        return base.Evaluate(currentNode);
    }

}
