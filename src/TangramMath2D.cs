/*
 * Static 2D geometry helpers for tangram pieces: a point's distance to the infinite line through
 * two points, a dot product, and a rough measure of how close two edges are. None of the members
 * uses instance state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * Helper class for using the 
 * rare 2D functions from the math library
 * 
 */
[Serializable]
public class TangramMath2D : MonoBehaviour{
	 //calculates the distance from a point to a line
		 public static float getDistancePointLine(Vector2 point, Vector2 p1, Vector2 p2){
			
			//somebody calculated all that gibberish before us
			Vector2 lineDirection = default(Vector2);
			Vector2 pointOffset = default(Vector2);
			float projectionDot;
			float lineLengthSquared;
			double lineFraction;
			Vector2 projectedPoint = default(Vector2);
			lineDirection.x=(p2.x-p1.x);
			lineDirection.y=(p2.y-p1.y);
			pointOffset.x=(point.x-p1.x);
			pointOffset.y=(point.y-p1.y);
			projectionDot = dotProduct(pointOffset,lineDirection);
			lineLengthSquared = dotProduct(lineDirection,lineDirection);
			// Gives the projection's position along p1→p2 and is not clamped, so the distance is
			// to the infinite line. Equal p1 and p2 make this 0/0 and the result NaN. Example:
			// point (1,1), p1 (0,0), p2 (2,0) gives 2/4 = 0.5, a projection at (1,0) and a
			// distance of 1.
			lineFraction = projectionDot/lineLengthSquared;
			projectedPoint.x = (float)(p1.x+lineFraction*lineDirection.x);
			projectedPoint.y = (float)(p1.y+lineFraction*lineDirection.y);
			Vector2 perpendicular = default(Vector2);
			perpendicular.x=point.x-projectedPoint.x;
			perpendicular.y=point.y-projectedPoint.y;
			float distanceSquared;
			distanceSquared = dotProduct(perpendicular,perpendicular);
			return Mathf.Sqrt(distanceSquared);
		}
		
		public static float dotProduct(Vector2 point1, Vector2 point2){
			return point1.x*point2.x+point1.y*point2.y;
		}
	
		public static float distEdgeEdge(List<Vector2> edge1, List<Vector2> edge2){
			if(edge1==null || edge2==null){
				// A missing edge returns 10000, so it compares as far from any other edge.
				return 10000;
			}else{
				Vector2 segmentCenter1 = default(Vector2);
				Vector2 segmentCenter2 = default(Vector2);
				segmentCenter1.x = (edge1[0].x + edge1[1].x)/2;
				segmentCenter1.y = (edge1[0].y + edge1[1].y)/2;
				segmentCenter2.x = (edge2[0].x + edge2[1].x)/2;
				segmentCenter2.y = (edge2[0].y + edge2[1].y)/2;
				float dist1;
				dist1 = Vector2.Distance(segmentCenter1,segmentCenter2);
				float dist2;
				dist2 = Vector2.Distance(segmentCenter1,edge2[0]);
				float dist3;
				dist3 = Vector2.Distance(segmentCenter1,edge2[1]);
				float dist4;
				dist4 = Vector2.Distance(segmentCenter2,edge1[0]);
				float dist5;
				dist5 = Vector2.Distance(segmentCenter2,edge1[1]);
				float dist6;
				dist6 = Vector2.Distance(edge1[0],edge2[0]);
				float dist7;
				dist7 = Vector2.Distance(edge1[0],edge2[1]);
				float dist8;
				dist8 = Vector2.Distance(edge1[1],edge2[0]);
				float dist9;
				dist9 = Vector2.Distance(edge1[1],edge2[1]);
				// Smallest of nine distances between the two edges' midpoints and endpoints. Only
				// indices 0 and 1 are read, so each list needs at least two points. Edges
				// (0,0)-(2,0) and (2,0)-(4,0) share an endpoint and give 0.
				return Mathf.Min(dist1,dist2,dist3,dist4,dist5,dist6,dist7,dist8,dist9);
			}
		}
}
