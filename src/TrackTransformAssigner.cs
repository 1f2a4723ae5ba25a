using System.Collections.Generic;
using UnityEngine;

// Tool inherits from the generic assigner class to get general funcitonality
public class TrackTransformAssigner : GenericAssigner<Transform, TrackTransform>
{
    // use this function to explain logic for this assign method
    protected override void Assign(TrackTransform assignee, List<Transform> assigned)
    {
        // Only the first Transform is used. An empty list throws.
        assignee.target = assigned[0];
    }
}
