using UnityEngine;
using MoreMountains.Tools;
using System.Collections.Generic;

namespace PrileRel.Cybercity
{
    public class CCPathMovement : MMPathMovement
    {
        protected List<MMPathMovementElement> _originalPathElements;

        protected override void Start()
        {
            Initialization();
            // salvo il SO iniziale per averà una copia in cosa abbiamo iniziato da resettare quando il player respawn
            _originalPathElements = new List<MMPathMovementElement>(PathElements);
            // Movement waits until StartMovement is called.
            CanMove = false;
        }

        public void StartMovement()
        {
            // recupero quando ho in memoria
            PathElements = new List<MMPathMovementElement>(_originalPathElements);
            Initialization();
            CanMove = true;
        }

        public void StopMovement()
        {
            CanMove = false;
        }

        public void RestoreObject()
        {
            //salvo quella originale e faccio il reverse
            Vector3 originalPoint = PathElements[1].PathElementPosition;

            //extract the offset
            Vector3 offset = transform.position - (_originalTransformPosition+_currentPoint.Current);

            // The end point keeps the object's drift from its current target. For example, a point
            // at (2,0,0) with an offset of (0.5,0,0) gives (2.5,0,0).
            Vector3 endPos = originalPoint+offset;

            PathElements.Reverse();

            MMPathMovementElement newPoint = new MMPathMovementElement();
            newPoint.Delay = 0;
            newPoint.PathElementPosition = endPos;
            // After Reverse, index 0 holds the old last point. Replacing it makes the return path
            // start from the computed position.
            PathElements[0] = newPoint;

            

            Initialization();
            CanMove = true;
        }
    }
}
