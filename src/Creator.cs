/*
 * Builds a random maze for Menu.userlevel in Awake and instantiates its scene objects. The static
 * maze grid holds 1 for wall, 0 for open and other codes for placed items; carve_maze cuts the
 * passages, then Awake places three crystals, fills cells with walls, boxes, pickups, portals,
 * bombs and shupu, and sizes the floor and finish area. Cell (i, j) sits at world x = i*3 + 1200,
 * z = j*3 + 900, and CristalTrigger reads the static width and height.
 */
using System;

using UnityEngine;

[Serializable]
public class Creator : MonoBehaviour
{
	public Transform stena;
	
	public Transform box;
	
	public Transform pol;
	
	public Transform zvezda1;
	
	public Transform zvezda2;
	
	public Transform zvezda3;
	
	public Transform finarea;
	
	public Transform portal;
	
	public Transform bomb;
	
	public Transform shupu;
	
	public Transform cristal;

	public Transform SfSpeed;

	public Transform SfArmor;
	
	public Material kamen;
	
	public Material stenav1;
	
	public Material stenav2;
	
	public Material stenav3;
	
	public Material stenav4;
	
	[NonSerialized]
	public static Vector3 pos;
	
	[NonSerialized]
	public static Quaternion rot;
	
	[NonSerialized]
	public static int  i;
	
	[NonSerialized]
	public static int  j;

	[NonSerialized]
	public static int  width = 12;
	
	[NonSerialized]
	public static int  height = 12;

	/// <summary>
	/// Indexed [x, y] over 0..width and 0..height; besides 1 and 0, codes are 5 finish, 50 crystal,
	/// and 10, 11, 12, 13 for zvezda1, zvezda2, bomb and shupu.
	/// </summary>
	[NonSerialized]
	public static int[,]  maze;
	[NonSerialized]
	public static int  criscnt;
	[NonSerialized]
	public static int  tmpx;
	[NonSerialized]
	public static int  tmpy;
	[NonSerialized]
	public static int  tmpsel;
	
	/// <summary>
	/// Recursive backtracker: from (x, y) it tries each direction once, starting at a random one,
	/// stepping two cells and opening both the middle and target cells when both are walls and the
	/// target lies strictly between 0 and width or height. Starting at (1, 1), opened targets stay
	/// on odd coordinates, with width-1 the farthest.
	/// </summary>
	public virtual  void carve_maze(int  x, int  y)
	{
		int  newx;
		int  newy;
		int  x_inter;
		int  y_inter;
		int  dir;
		int  tmpk;
		dir = UnityEngine.Random.Range(0, 4);
		for(tmpk = 0; tmpk < 4; tmpk++)
		{
			x_inter = 0;
			y_inter = 0;
			if(dir == 0)
			{
				x_inter = 1;
			}
			else if(dir == 1)
			{
				y_inter = 1;
			}
			else if(dir == 2)
			{
				x_inter = -1;
			}
			else 
			{
				y_inter = -1;
			}
		
			newx = x + x_inter;
			newy = y + y_inter;
			if(newx + x_inter > 0 && newx + x_inter < width && (newy + y_inter > 0 && (newy + y_inter < height && (maze[newx, newy] == 1 && maze[newx + x_inter, newy + y_inter] == 1))))
			{
				maze[newx, newy] = 0;
				maze[newx + x_inter, newy + y_inter] = 0;
				carve_maze(newx + x_inter, newy + y_inter);
			}
			
			// Advances dir cyclically: 3 wraps to 0.
			dir = (dir + 1) % 4;
		}
	}
	
	public virtual  void Awake()
	{
		// Levels cycle the four wall materials in bands; for example level 12 falls in 10..13 and
		// gets stenav4, and level 40 gets stenav3.
		if(Menu.userlevel < 3)
		{
			stena.renderer.material = stenav1;
		}
		if(Menu.userlevel >= 3 && Menu.userlevel < 6)
		{
			stena.renderer.material = stenav2;
		}
		if(Menu.userlevel >= 6 && Menu.userlevel < 10)
		{
			stena.renderer.material = stenav3;
		}
		if(Menu.userlevel >= 10 && Menu.userlevel < 14)
		{
			stena.renderer.material = stenav4;
		}
		if(Menu.userlevel >= 14 && Menu.userlevel < 18)
		{
			stena.renderer.material = stenav1;
		}
		if(Menu.userlevel >= 18 && Menu.userlevel < 22)
		{
			stena.renderer.material = stenav2;
		}
		if(Menu.userlevel >= 22 && Menu.userlevel < 26)
		{
			stena.renderer.material = stenav3;
		}
		if(Menu.userlevel >= 26 && Menu.userlevel < 30)
		{
			stena.renderer.material = stenav4;
		}
		if(Menu.userlevel >= 30 && Menu.userlevel < 33)
		{
			stena.renderer.material = stenav2;
		}
		if(Menu.userlevel >= 33)
		{
			stena.renderer.material = stenav3;
		}
		
		// Sizes grow with level and stay even: level 5 gives round(2.78)*2+12 = 18 wide and
		// round(2.08)*2+12 = 16 high.
		width = (int)(Mathf.Round(Menu.userlevel / 1.8f) * 2 + 12);
		height = (int)(Mathf.Round(Menu.userlevel / 2.4f) * 2 + 12);
		// One extra index per axis so the border at width and height is addressable.
		maze = new int[width + 1, height + 1];
		i = 0;
		while(i <= width)
		{
			j = 0;
			while(j <= height)
			{
				maze[i, j] = 1;
				j++;
			}
			i++;
		}
		
		// Runs at least once, as the grid is all walls here, and repeats until (width-1,
		// height-1), beside the finish cell, is open.
		while(maze[width - 1, height - 1] != 0)
		{
			i = 0;
			while(i <= width)
			{
				j = 0;
				while(j <= height)
				{
					maze[i, j] = 1;
					j++;
				}
				i++;
			}
			
			maze[1, 1] = 0;
			carve_maze(1, 1);
			// Opens the outer border beside the start cell.
			maze[1, 0] = 0;
			maze[width - 1, height] = 5; //Finish map
		}
		
		criscnt = 0;
		// Random.Range excludes its maximum, so picks span 1..width-2 and 1..height-2; code 50
		// stops one cell getting two crystals.
		while(criscnt < 3)
		{
			tmpx = UnityEngine.Random.Range(1, width - 1);
			tmpy = UnityEngine.Random.Range(1, height - 1);
			if(maze[tmpx, tmpy] == 0)
			{
				criscnt++;
				maze[tmpx, tmpy] = 50;
				pos = new Vector3(tmpx * 3 + 1200, cristal.position.y, tmpy * 3 + 900);
				rot = Quaternion.Euler(270, 0, 0);
				Instantiate(cristal, pos, rot);
			}
		}
		
		i = 0;
		while(i <= width)
		{
			j = 0;
			while(j <= height)
			{
				// Each wall cell gets a stena block or, with 1-in-100 odds, a box plus one of four
				// items; the cell keeps code 1.
				if(maze[i, j] == 1)
				{
					if(UnityEngine.Random.Range(0, 100) == 50)
					{
						pos = new Vector3(i * 3 + 1200, box.position.y, j * 3 + 900);
						rot = Quaternion.Euler(0, 0, 0);
						Instantiate(box, pos, rot);
						tmpsel = UnityEngine.Random.Range(1, 5); // selects SF
						if(tmpsel == 1)
						{
							pos = new Vector3(i * 3 + 1200, SfSpeed.position.y, j * 3 + 900);
							rot = Quaternion.Euler(0, 0, 0);
							Instantiate(SfSpeed, pos, rot);
						}
						if(tmpsel == 2)
						{
							pos = new Vector3(i * 3 + 1200, SfArmor.position.y, j * 3 + 900);
							rot = Quaternion.Euler(0, 0, 0);
							Instantiate(SfArmor, pos, rot);
						}
						if(tmpsel == 3)
						{
							pos = new Vector3(i * 3 + 1200, zvezda3.position.y, j * 3 + 900);
							rot = Quaternion.Euler(0, 0, 0);
							Instantiate(zvezda3, pos, rot);
						}
						if(tmpsel == 4)
						{
							pos = new Vector3(i * 3 + 1200, bomb.position.y, j * 3 + 900);
							rot = Quaternion.Euler(270, 0, 0);
							Instantiate(bomb, pos, rot);
						}
					}
					else
					{
						pos = new Vector3(i * 3 + 1200, stena.position.y, j * 3 + 900);
						rot = Quaternion.Euler(0, 0, 0);
						Instantiate(stena, pos, rot);
					}
				}
				else
				{
					// portal creator
					if(UnityEngine.Random.Range(0, 100) == 50)
					{
						pos = new Vector3(i * 3 + 1200, portal.position.y, j * 3 + 900);
						rot = Quaternion.Euler(0, 0, 0);
						Instantiate(portal, pos, rot);
					}
					
					// timer creator
					if(UnityEngine.Random.Range(0, 60) == 30)
					{
						maze[i, j] = 10;
						pos = new Vector3(i * 3 + 1200, zvezda1.position.y, j * 3 + 900);
						rot = Quaternion.Euler(0, 0, 0);
						Instantiate(zvezda1, pos, rot);
					}
					
					// timer2 creator
					if(maze[i, j] == 0 && UnityEngine.Random.Range(0, 120) == 60)
					{
						// The == 0 tests skip cells already given zvezda1, so each cell gets at
						// most one of zvezda1, zvezda2 and bomb; portals leave the cell unmarked.
						maze[i, j] = 11;
						pos = new Vector3(i * 3 + 1200, zvezda2.position.y, j * 3 + 900);
						rot = Quaternion.Euler(0, 0, 0);
						Instantiate(zvezda2, pos, rot);
					}
					
					// bomb creator
					if(maze[i, j] == 0 && UnityEngine.Random.Range(0, 80) == 40)
					{
						maze[i, j] = 12;
						pos = new Vector3(i * 3 + 1200, bomb.position.y, j * 3 + 900);
						rot = Quaternion.Euler(270, 0, 0);
						Instantiate(bomb, pos, rot);
					}
					
					// shupu creator
					if(Menu.userlevel > 2 && maze[i, j] == 0 && UnityEngine.Random.Range(0, 20) == 10 && i > 0 && i < width && j > 0 && j < height)
					{
						// up
						if(maze[i, j] == 0 && maze[i, j - 1] == 1 && maze[i - 1, j] != 13 && maze[i + 1, j] != 13 && maze[i, j - 1] != 13 && maze[i, j + 1] != 13)
						{
							// The outer test keeps i and j off the border so neighbour indexes
							// stay in range; code 13 then fails the later checks, giving one shupu
							// per cell facing the first wall in the order up, down, left, right,
							// and never next to another.
							maze[i, j] = 13;
							pos = new Vector3(i * 3 + 1200, shupu.position.y, j * 3 + 900);
							rot = Quaternion.Euler(0, 0, 0);
							Instantiate(shupu, pos, rot);
						}
						
						// down
						if(maze[i, j] == 0 && maze[i, j + 1] == 1 && maze[i - 1, j] != 13 && maze[i + 1, j] != 13 && maze[i, j - 1] != 13 && maze[i, j + 1] != 13)
						{
							maze[i, j] = 13;
							pos = new Vector3(i * 3 + 1200, shupu.position.y, j * 3 + 900);
							rot = Quaternion.Euler(0, 180, 0);
							Instantiate(shupu, pos, rot);
						}
						
						// left
						if(maze[i, j] == 0 && maze[i - 1, j] == 1 && maze[i - 1, j] != 13 && maze[i + 1, j] != 13 && maze[i, j - 1] != 13 && maze[i, j + 1] != 13)
						{
							maze[i, j] = 13;
							pos = new Vector3(i * 3 + 1200, shupu.position.y, j * 3 + 900);
							rot = Quaternion.Euler(0, 90, 0);
							Instantiate(shupu, pos, rot);
						}
						
						// right
						if(maze[i, j] == 0 && maze[i + 1, j] == 1 && maze[i - 1, j] != 13 && maze[i + 1, j] != 13 && maze[i, j - 1] != 13 && maze[i, j + 1] != 13)
						{
							maze[i, j] = 13;
							pos = new Vector3(i * 3 + 1200, shupu.position.y, j * 3 + 900);
							rot = Quaternion.Euler(0, 270, 0);
							Instantiate(shupu, pos, rot);
						}
					}
				}
				j++;
			}
			i++;
		}
		
		// initialize floor
		pol.position = new Vector3(1200 + width * 1.5f, pol.position.y, 900 + height * 1.5f);
		// Cells span 0..width, so the floor centres at 1200 + width*1.5 and is (width+1)*3 long;
		// width 12 gives 39.
		pol.localScale = new Vector3((width + 1) * 3, 0.2f, (height + 1) * 3);
		// Repeats the kamen texture width by height times over the floor.
		kamen.mainTextureScale = new Vector2(width, height);
		
		// initialize finish area
		finarea.position = new Vector3((width - 1) * 3 + 1200, finarea.position.y, height * 3 + 906.2f);
	}
}
