/*
 * Holds the viewing state for a 3D scene of a construction model: camera position, accumulated
 * rotation, zoom level, draw and wire modes, colours and the selected polygon. Every property
 * setter that changes state calls OnChanged, which forwards to Scene.CallViewChanged only while
 * the suspend counter is zero, so batch operations such as SetToDefaultPos, CalculateStatuses and
 * ConstructionChanged wrap their work in SuspendChanged/ResumeChanged to send a single
 * notification. Rotation input arrives as degree increments in the Rotate point, and the change
 * handler folds them into a 4×4 matrix. LastClickValue derives the temperature or inaccuracy at a
 * clicked point from the selected quad's vertex data. GetCopy, AreEqual and AfterViewChanged let
 * callers snapshot a view, compare it with another, and dispose the previous one.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Temper.ValneTix;
using System.Drawing;
using Temper.View;
using System.Linq;


namespace Temper.Controller
{
    public class SceneView : IDisposable
    {
		#region Consts
		/// <summary>
		/// Factor that turns degrees into radians (2π/360 ≈ 0.01745), so a Rotate component of 90
		/// becomes an angle of π/2.
		/// </summary>
		static float radian = (float)((2.0f * Math.PI) / 360.0f);  
		#endregion
		#region FullDataStructure
		/// <summary>
		/// One selectable zoom step; the Scene owns the list, and ZoomIndex picks an entry from it.
		/// </summary>
		public class ZoomLevelInfo
		{
			public float Zoom;
			public float Shift;
			public String UserFriendlyZoom;		
		}
		public enum eSceneDrawType { None, Discretiz, Harakter, Granichnie, Temperature, Inaccuracy };
		public enum eSceneTemperatureType {None, TemperatureTexture, TemperatureIsoterm };
		public enum eWireType { None, WireFrame, PointFrame };
		public enum eIsotermColors { IronHi, Rain, RainHi, Grey };
		#endregion
        #region privates and Properties
		private float m_RotateStep = 5;
		/// <summary>
		/// Index into Scene.ZoomLevelInfo; the starting value matches the fallback used by
		/// SetToDefaultPos.
		/// </summary>
		private int m_zoomIndex = 35;
		private Point3d m_Rotate;
		private Point3d m_CameraPosition;
		private eSceneDrawType m_SceneDrawType;
		private eIsotermColors m_IsotermColors = eIsotermColors.Rain;
		private eWireType m_WireType = eWireType.WireFrame;
		private eSceneTemperatureType m_SceneTemperatureType = eSceneTemperatureType.TemperatureTexture;
		/// <summary>
		/// Isotherm data for temperature mode; IsotermData returns it when SceneDrawType is
		/// Temperature.
		/// </summary>
		private aIsotermsData m_Temperature;
		private aIsotermsData m_Inaccuracy;
		/// <summary>
		/// Index of the selected quad; multiplied by 4 it gives the offset of that quad's vertex
		/// indices in Construction.Connection.
		/// </summary>
		private int? m_SelectedPolygonIndex = null;
		private Point3d m_LastClickCoordinate = null;
		private float? m_LastClickValue = null;
		private Scene m_scene;
		private Boolean m_ShowLegenda = false;
		private byte m_WireWidth = 1;
		private Color m_WireColor = Color.FromArgb(100, Color.White);
		private Color m_DefaultObjectColor = Color.MediumSlateBlue;
		/// <summary>
		/// Row-major 4×4 matrix holding all rotation applied so far; it stays null until
		/// SetToDefaultPos creates it.
		/// </summary>
		private float[] m_RotateMatrix;
		/// <summary>
		/// Texture bytes per colour scheme; ConstructionChanged reads the entry for the current
		/// IsotermColors, so it must be filled before that call.
		/// </summary>
		public SortedList<SceneView.eIsotermColors, byte[]> m_TexturesData;
		#endregion

		/// <summary>
		/// Both points subscribe to their Changed events so that editing a coordinate in place
		/// still reaches OnChanged.
		/// </summary>
		public SceneView(Scene scene)
		{
			try
			{
				m_CameraPosition = new Point3d();
				m_Rotate = new Point3d();
				m_Temperature = new Temperatures();
				m_Inaccuracy = new Inaccuracys();
				this.Scene = scene;
				m_CameraPosition.Changed += new EventHandler(m_CameraPosition_Changed);
				m_Rotate.Changed += new EventHandler(m_Rotate_Changed);
			}
			catch (Exception ex) { throw new BaseEcxeption(ex); }
		}

		#region Public Properties
		public eIsotermColors IsotermColors
		{
			get { return m_IsotermColors; }
			set
			{
				try
				{
					if (m_IsotermColors != value)
					{
						m_IsotermColors = value;
						OnChanged();
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		public Boolean ShowLegenda
		{
			get { return m_ShowLegenda; }
			set
			{
				try
				{
					if (m_ShowLegenda != value)
					{
						m_ShowLegenda = value;
						OnChanged();
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		public Boolean CanShowLegenda
		{
			get
			{
				// Requires the Temperature status as well as the user option, since a legend has no
				// values before calculation.
				return m_ShowLegenda && (m_scene.Construction.Status & Model.Construction.eStatus.Temperature) == Model.Construction.eStatus.Temperature;
			}
		}
		/// <summary>
		/// Wire is drawn only when the scene draws something, a frame type is chosen, and both the
		/// colour alpha and the width are nonzero.
		/// </summary>
		public Boolean CanShowWire
		{
			get { return SceneDrawType != eSceneDrawType.None && (WireType == eWireType.PointFrame || WireType == eWireType.WireFrame) && (WireColor.A > 0) && (WireWidth > 0); }
		}
		public ZoomLevelInfo Zoom
		{
			get { return m_scene.ZoomLevelInfo[m_zoomIndex]; }
		}
		public int ZoomIndex
		{
			get { return m_zoomIndex; }
			set
			{
				try
				{
					if (m_zoomIndex != value)
					{
						m_zoomIndex = value;
						// Passing true asks the scene to rebuild its scaled model data, which an
						// ordinary view change does not request.
						OnChanged(true);
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		public Boolean IsPoligonSelected
		{
			get { return SelectedPolygonIndex != null; }
		}
		public Point3d LastClickCoordinate
		{
			get { return m_LastClickCoordinate; }
			set
			{
				try
				{
					if( m_LastClickCoordinate != value)
					{
						m_LastClickCoordinate = value;
						m_LastClickValue = null;
						OnChanged();
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		public float? LastClickValue
		{
			get
			{
				try
				{
					// Only temperature and inaccuracy modes have per-vertex values, so every other
					// mode yields null.
					if (IsPoligonSelected && (SceneDrawType == eSceneDrawType.Temperature || SceneDrawType == eSceneDrawType.Inaccuracy))
					{
						// The value is cached until LastClickCoordinate, SelectedPolygonIndex or
						// SceneDrawType changes, which clears it.
						if (m_LastClickValue == null)
						{
							Point3d[] coord = GetSelectedPolygonCoords;
							int n = m_SelectedPolygonIndex.Value * 4;
							// Temperatures are indexed by vertex, through the quad's four entries
							// in Connection; alam is indexed by the polygon itself.
							float v1 = m_scene.Construction.Temeratures.Array[m_scene.Construction.Connection[n]];
							float v2 = m_scene.Construction.Temeratures.Array[m_scene.Construction.Connection[n + 1]];
							float v3 = m_scene.Construction.Temeratures.Array[m_scene.Construction.Connection[n + 2]];
							float v4 = m_scene.Construction.Temeratures.Array[m_scene.Construction.Connection[n + 3]];
							float vX = m_scene.Construction.alam.Array[m_SelectedPolygonIndex.Value];

							if (SceneDrawType == eSceneDrawType.Temperature)
							{

								// A click that lands exactly on a vertex takes that vertex's value
								// directly, with no interpolation.
								if (m_LastClickCoordinate.IsEqual(coord[0]))
								{
									m_LastClickValue = v1;
								}
								else if (m_LastClickCoordinate.IsEqual(coord[1]))
								{
									m_LastClickValue = v2;
								}
								else if (m_LastClickCoordinate.IsEqual(coord[2]))
								{
									m_LastClickValue = v3;
								}
								else if (m_LastClickCoordinate.IsEqual(coord[3]))
								{
									m_LastClickValue = v4;
								}
								else if (m_LastClickCoordinate.IsEqual(coord[3]))
								{
									m_LastClickValue = vX;
								}
								if (m_LastClickValue == null)
								{
									// Inverse-distance weighting: each weight is the summed
									// distance over one vertex's distance, normalised by the sum
									// of the weights. With all four distances equal to 1, ll = 4,
									// each k is 4, k = 16, and every vertex contributes one
									// quarter.
									float l1 = m_LastClickCoordinate.GetDistance(coord[0]);
									float l2 = m_LastClickCoordinate.GetDistance(coord[1]);
									float l3 = m_LastClickCoordinate.GetDistance(coord[2]);
									float l4 = m_LastClickCoordinate.GetDistance(coord[3]);
									float ll = (l1 + l2 + l3 + l4);
									float k1 = ll / l1;
									float k2 = ll / l2;
									float k3 = ll / l3;
									float k4 = ll / l4;
									float k = (k1 + k2 + k3 + k4);
									m_LastClickValue =
										v1 * k1 / k +
										v2 * k2 / k +
										v3 * k3 / k +
										v4 * k4 / k;

									// The same weighted value is kept as a fallback for when the
									// parametric solution below lands outside the face.
									float tmpT = v1 * k1 / k + v2 * k2 / k + v3 * k3 / k + v4 * k4 / k;//далекое усреднение температуры

									Point3d p1 = GetSelectedPolygonCoords[0];        //поиск координат (x0,y0) и  (x1,y1) в плоскости XOY
									Point3d p2 = GetSelectedPolygonCoords[1];
									Point3d p3 = GetSelectedPolygonCoords[2];
									Point3d p4 = GetSelectedPolygonCoords[3];

									float X01 = 0, X02 = 0, X03 = 0, Y01 = 0, Y02 = 0, Y03 = 0;//приведенные координаты  p1
									float y0 = 0, y1 = 0;//дополнительные к p1
									float T_01 = 0, T_02 = 0, T_03 = 0, T_04 = 0;								//приведенные значения
									float zknt;//координата нормального приближения

									//+ найдем явный  признак искомой невидимвости, анализируя координаты Z каждой грани цикла.
									//чтобы определить какая координата постоянна на грани, будем сравнивать координаты граней
									float w = 0;
									// w records which axis is constant across the face. The later
									// checks win, so Z takes precedence over Y and Y over X, and w
									// stays 0 when no axis is constant.
									if ((Math.Abs(p1.X - p2.X) < 0.01f) && (Math.Abs(p1.X - p3.X) < 0.01f) && (Math.Abs(p1.X - p1.X) < 0.01f))
									{
										w = 1;
									}//совпала X
									if ((Math.Abs(p1.Y - p2.Y) < 0.01f) && (Math.Abs(p1.Y - p3.Y) < 0.01f) && (Math.Abs(p1.Y - p1.Y) < 0.01f))
									{
										w = 2;
									}//совпала Y
									if ((Math.Abs(p1.Z - p2.Z) < 0.01f) && (Math.Abs(p1.Z - p3.Z) < 0.01f) && (Math.Abs(p1.Z - p1.Z) < 0.01f))
									{
										w = 3;
									}//совпала Z
									if (p1.Y == p2.Y && p1.Y == p3.Y && p1.Y == p4.Y)
									{
										w = 2;
									}
									if (p1.Z == p2.Z && p1.Z == p3.Z && p1.Z == p4.Z)
									{
										w = 3;
									}
									//здесь w принадлежит {1,2,3}, т.е. координата плоскости грани, или отсутствие этого признака w=0

									// далее приведем постоянную координату w к осевой. 
									//приведенные температуры соответствуют приведенным координатам X01,Y01 и X02,Y02.
									if (w == 3) //грань лежит в XOY: приводим точки 0,1,2,3 в 0X
									{
										// Each branch moves the face into a 2D frame based at one
										// vertex and reorders the four vertex values to match that
										// vertex order.
										X01 = p2.X - p1.X; X02 = p3.X - p1.X; X03 = p4.X - p1.X;
										Y01 = p2.Y - p1.Y; Y02 = p3.Y - p1.Y; Y03 = p4.Y - p1.Y;
										y0 = m_LastClickCoordinate.X - p1.X;//xyCross1
										y1 = m_LastClickCoordinate.Y - p1.Y;//xyCross2
										T_01 = v1; T_02 = v2;
										T_03 = v3; T_04 = v4;
									}
									if (w == 1) //грань лежит в YOZ: 
									{
										X01 = p1.Z - p4.Z; X02 = p2.Z - p4.Z; X03 = p3.Z - p4.Z;
										Y01 = p1.Y - p4.Y; Y02 = p2.Y - p4.Y; Y03 = p3.Y - p4.Y;
										y0 = m_LastClickCoordinate.Z - p4.Z;
										y1 = m_LastClickCoordinate.Y - p4.Y;
										T_01 = v4; T_02 = v1;
										T_03 = v2; T_04 = v3;
									}
									if (w == 2) //грань лежит в ZOX: 
									{
										X01 = p4.X - p3.X; X02 = p1.X - p3.X; X03 = p2.X - p3.X;
										Y01 = p4.Z - p3.Z; Y02 = p1.Z - p3.Z; Y03 = p2.Z - p3.Z;
										y0 = m_LastClickCoordinate.X - p3.X;
										y1 = m_LastClickCoordinate.Z - p3.Z;
										T_01 = v3; T_02 = v4;
										T_03 = v1; T_04 = v2;
									}
									//получили приведенные координаты точки,в которой определяем температуру,
									//и получили спроектированные координаты трех других точек с температурами
									//по ним строится грань, и вычисляется температура точки (y0,y1).									

									float A = X02 - X01 - X03, B = Y02 - Y01 - Y03, A2 = X01 * B - Y01 * A,
										Onill2 = X01 * Y03 - Y01 * X03,
										OnillForNulling_0Delim = (y0 * B), OnillForNulling_1Delim = (y0 * Y03),			//дробные коэффициенты			 
										DelimOstatokWithMinus = OnillForNulling_0Delim - y1 * A,
										DelimOstatok = OnillForNulling_1Delim - y1 * X03;



									// Two Newton steps for the quadratic A2·U² + (Onill2 −
									// DelimOstatokWithMinus)·U − DelimOstatok = 0, starting from
									// 0.5. A zero derivative is replaced by 1e-10 so the division
									// cannot fail.
									float Uroven = 0.5f;//искомый параметр		
									float Z1;

									int n1 = 0;
									while (n1 < 2)
									{
										Z1 = (2 * A2 * Uroven + Onill2 - DelimOstatokWithMinus);//знаменатель,а,следовательно и V может быть равно 0
										if (Z1 == 0)
										{
											Z1 = (float)0.0000000001;
										}//исключается деление на 0
										Uroven = (A2 * Uroven * Uroven + DelimOstatok) / Z1;

										n1++;
									}

									//итак,V,то бишь Vnevidimaia=Uroven
									Z1 = X03 + Uroven * A;
									// zknt is the second face parameter. It is solved from the X
									// relation and, when that denominator is zero, from the Y
									// relation instead; 2 is outside [0,1] and so forces the
									// fallback.
									if (Z1 != 0)//исключается деление на 0
									{
										zknt = (y0 - (Uroven) * X01) / Z1;
									}
									else
									{
										if (Y03 != 0)
										{
											zknt = (y1) / Y03;
										}
										else
										{									//если два нулевых знаменателя в расчетной схеме
											zknt = 2;
										}
									}
									// Bilinear interpolation: the value is taken along two
									// opposite edges at parameter Uroven, then blended between
									// them by zknt.
									Z1 = (T_03 - T_04) * Uroven + T_04;
									float Z2 = (T_02 - T_01) * Uroven + T_01;
									float T5 = (Z1 - Z2) * zknt + Z2;
									// Parameters outside [0,1] mean the point does not lie on the
									// parametrised face, so the inverse-distance value is used
									// instead.
									if (Uroven > 1 || Uroven < 0 || zknt > 1 || zknt < 0)
									{
										T5 = tmpT;
									}
									// With no constant axis, the frame above was never set up, and
									// the inverse-distance result from earlier is kept.
									if (w != 0)
									{
										m_LastClickValue = T5;
									}
								}
							}
							else if (SceneDrawType == eSceneDrawType.Inaccuracy)
							{
								// IsotermData returns m_Inaccuracy in this mode, so the cast
								// matches the stored type.
								m_LastClickValue =
									((Inaccuracys)IsotermData).CalcInnac(v1, v2, v3, v4, vX);
							}
						}
						return m_LastClickValue;
					}
					else
					{
						return null;
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		public int? SelectedPolygonIndex
		{
			get { return m_SelectedPolygonIndex; }
			set
			{
				try
				{
					if (m_SelectedPolygonIndex != value)
					{
						m_SelectedPolygonIndex = value;
						m_LastClickValue = null;
						OnChanged();
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		/// <summary>
		/// Returns a new array of four points on each call, in the vertex order stored in
		/// Connection.
		/// </summary>
		public Point3d[] GetSelectedPolygonCoords
		{
			get
			{
				try
				{
					if (IsPoligonSelected)
					{
						Point3d[] toReturn = new Point3d[4];
						int n = m_SelectedPolygonIndex.Value * 4;
						// XYZ stores three floats per vertex. For example, if Connection[8] is 5,
						// the first corner of quad 2 is read from XYZ[15..17].
						int tmp = m_scene.Construction.Connection[n] * 3;
						toReturn[0] = new Point3d(
							m_scene.Construction.XYZ[tmp],
							m_scene.Construction.XYZ[tmp + 1],
							m_scene.Construction.XYZ[tmp + 2]);
						tmp = m_scene.Construction.Connection[n + 1] * 3;
						toReturn[1] = new Point3d(
							m_scene.Construction.XYZ[tmp],
							m_scene.Construction.XYZ[tmp + 1],
							m_scene.Construction.XYZ[tmp + 2]);
						tmp = m_scene.Construction.Connection[n + 2] * 3;
						toReturn[2] = new Point3d(
							m_scene.Construction.XYZ[tmp],
							m_scene.Construction.XYZ[tmp + 1],
							m_scene.Construction.XYZ[tmp + 2]);
						tmp = m_scene.Construction.Connection[n + 3] * 3;
						toReturn[3] = new Point3d(
							m_scene.Construction.XYZ[tmp],
							m_scene.Construction.XYZ[tmp + 1],
							m_scene.Construction.XYZ[tmp + 2]);
						return toReturn;
					}
					else
					{
						return null;
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		public Point3d CameraPosition
		{
			get { return m_CameraPosition; }
			set
			{
				try
				{
					if (!m_CameraPosition.IsEqual(value))
					{
						// The handler is moved from the old point to the new one so that later
						// edits to the replaced point no longer trigger a redraw; the handler is
						// then called directly to report the swap itself.
						m_CameraPosition.Changed -= new EventHandler(m_CameraPosition_Changed);
						m_CameraPosition = value;
						m_CameraPosition.Changed += new EventHandler(m_CameraPosition_Changed);
						m_CameraPosition_Changed(null, EventArgs.Empty);

					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		public float RotateStep
		{
			get { return m_RotateStep; }

		}
		public Point3d Rotate
		{
			get { return m_Rotate; }
			set
			{
				try
				{
					if (!m_Rotate.IsEqual(value))
					{
						m_Rotate.Changed -= new EventHandler(m_Rotate_Changed);
						m_Rotate = value;
						// The handler is removed before it is added so that it cannot be
						// subscribed twice; it then runs once to apply any nonzero angles the new
						// point carries.
						if (m_Rotate != null)
						{
							m_Rotate.Changed -= new EventHandler(m_Rotate_Changed);
							m_Rotate.Changed += new EventHandler(m_Rotate_Changed);
							m_Rotate_Changed(null, EventArgs.Empty);
						}
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		public float[] RotateMatrix
		{
			get { return m_RotateMatrix; }
		}
		public byte WireWidth
		{
			get { return m_WireWidth; }
			set
			{
				try
				{
					if (m_WireWidth != value)
					{
						m_WireWidth = value;
						OnChanged();
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		public Color WireColor
		{
			get { return m_WireColor; }
			set
			{
				try
				{
					if (m_WireColor != value)
					{
						m_WireColor = value;
						OnChanged();
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		public Color DefaultObjectColor
		{
			get { return m_DefaultObjectColor; }
			set
			{
				try
				{
					if (m_DefaultObjectColor != value)
					{
						m_DefaultObjectColor = value;
						OnChanged();
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		public eWireType WireType
		{
			get { return m_WireType; }
			set
			{
				try
				{
					if (m_WireType != value)
					{
						m_WireType = value;
						OnChanged();
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		public eSceneDrawType SceneDrawType
		{
			get { return m_SceneDrawType; }
			set
			{
				try
				{
					if (m_SceneDrawType != value)
					{
						m_SceneDrawType = value;
						m_LastClickValue = null;
						OnChanged();
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		public eSceneTemperatureType SceneTemperatureType
		{
			get { return m_SceneTemperatureType; }
			set
			{
				try
				{
					if (m_SceneTemperatureType != value)
					{
						m_SceneTemperatureType = value;
						OnChanged();
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		public Scene Scene
		{
			get { return m_scene; }
			internal set
			{
				try
				{
					if (m_scene != value)
					{
						m_scene = value;
					}
				}
				catch (Exception ex) { throw new BaseEcxeption(ex); }
			}
		}
		/// <summary>
		/// Null in every draw mode except Temperature and Inaccuracy.
		/// </summary>
		public aIsotermsData IsotermData
		{
			get
			{
				aIsotermsData toReturn = null;
				if (SceneDrawType == eSceneDrawType.Temperature)
				{
					toReturn = m_Temperature;
				}
				else if (SceneDrawType == eSceneDrawType.Inaccuracy)
				{
					toReturn = m_Inaccuracy;
				}
				return toReturn;
			}
		}
		#endregion

		#region methods
		/// <summary>
		/// Resets rotation and pans the camera to the origin and, on request, chooses a zoom from
		/// the model's largest extent. It does nothing when nothing is drawn.
		/// </summary>
		public void SetToDefaultPos(bool resetZoom)
		{
			try
			{
				if (SceneDrawType != eSceneDrawType.None)
				{
					int oldZoom = 35; //вычесленно как необходимое 
					SuspendChanged();
					// FullArray index 16 set to 1 resets the accumulated rotation to identity;
					// otherwise the existing matrix is kept, once there is one.
					if (m_scene.Construction.FullArray.Array[16] == 1 || m_RotateMatrix == null)
					{
						m_RotateMatrix = new float[]{1,0,0,0,
							                         0,1,0,0,
													 0,0,1,0,
													 0,0,0,1};
					}
					// Rotate is cleared under its own suspension so that the rotation handler does
					// not fold these zero assignments into the matrix.
					Rotate.SuspendChanged();
					Rotate.X = 0;
					Rotate.Y = 0;
					Rotate.Z = 0;
					Rotate.ResumeChanged(false);
					m_CameraPosition.X = 0;
					m_CameraPosition.Y = 0;

					if (resetZoom)
					{
						int i = 0;
						float dim = Math.Max(m_scene.Construction.MaxX - m_scene.Construction.MinX, m_scene.Construction.MaxY - m_scene.Construction.MinY);
						dim = Math.Max(dim, m_scene.Construction.MaxZ - m_scene.Construction.MinZ);
						float minDelta = float.MaxValue;
						float scaleWindow = 1200;
						// Walks the zoom levels while |Zoom·1200 − dim| keeps shrinking and stops
						// at the first level where it grows. For dim = 600 and zooms 1, 0.5 and
						// 0.25, the deltas are 600, 0 and 300, so ZoomIndex becomes 2.
						foreach (ZoomLevelInfo zm in m_scene.ZoomLevelInfo)
						{
							float delta = Math.Abs(zm.Zoom * scaleWindow - dim);
							oldZoom = ZoomIndex;
							// oldZoom holds the zoom index from before the loop changed it. If the
							// list is empty, it keeps 35.
							if (minDelta < delta)
							{
								ZoomIndex = i;
								break;
							}
							minDelta = delta;
							i++;
						}
					}
					// Whether the zoom chosen above survives depends on FullArray entries 21 and
					// 16 and on resetZoom. In the restoring branches ZoomIndex goes back to
					// oldZoom, and when resetZoom is false that value is 35.
					if (m_scene.Construction.FullArray.Array[21] == 1)
					{
						if (m_scene.Construction.FullArray.Array[16] == 0)
						{
							ZoomIndex = oldZoom;
						}
					}
					else if (resetZoom)
					{
						ZoomIndex = oldZoom;
					}
					// Entry 21 is set to 2 after every reset, so the branch for the value 1 runs
					// only until the next reset.
					m_scene.Construction.FullArray.Array[21] = 2;

					// A strong resume asks for rescaled model data only when the zoom may have
					// been recomputed.
					ResumeChanged(resetZoom);
				}
			}
			catch (Exception ex) { throw new BaseEcxeption(ex); }
		}
		/// <summary>
		/// Picks the richest draw mode the construction status allows, in the order Temperature,
		/// Border, Materials, Descr, then None, and sends one notification at the end.
		/// </summary>
		public void CalculateStatuses()
		{
			try
			{
				this.SuspendChanged();
				if (m_scene.Construction != null)
				{
					if ((m_scene.Construction.Status & Model.Construction.eStatus.Temperature) > 0)
					{
						this.SceneDrawType = eSceneDrawType.Temperature;
						// Temperature mode needs a temperature style, so None is upgraded to
						// isotherms while any style already chosen is kept.
						if (this.SceneTemperatureType == eSceneTemperatureType.None)
						{
							this.SceneTemperatureType = eSceneTemperatureType.TemperatureIsoterm;
						}
					}
					else if ((m_scene.Construction.Status & Model.Construction.eStatus.Border) > 0)
					{
						this.SceneDrawType = eSceneDrawType.Granichnie;
					}
					else if ((m_scene.Construction.Status & Model.Construction.eStatus.Materials) > 0)
					{
						this.SceneDrawType = eSceneDrawType.Harakter;
					}
					else if ((m_scene.Construction.Status & Model.Construction.eStatus.Descr) > 0)
					{
						this.SceneDrawType = eSceneDrawType.Discretiz;
					}
					else
					{
						this.SceneDrawType = eSceneDrawType.None;
					}
				}
				else
				{
					this.SceneDrawType = eSceneDrawType.None;
				}
				this.ResumeChanged();
			}
			catch (Exception ex) { throw new BaseEcxeption(ex); }
		}
		/// <summary>
		/// The order matters: the selection is cleared first, so no cached value outlives the old
		/// model. The draw mode is set before SetToDefaultPos, which does nothing in None mode. The
		/// isotherm data is then rebuilt with the texture of the current colour scheme.
		/// </summary>
		public void ConstructionChanged()
		{
			try
			{
				SuspendChanged();
				LastClickCoordinate = null;
				SelectedPolygonIndex = null;
				m_LastClickValue = null;

				CalculateStatuses();

				SetToDefaultPos(true);

				// A SortedList indexer throws when the key is missing, so m_TexturesData needs an
				// entry for m_IsotermColors.
				m_Temperature.ReCalculate(m_scene.Construction, m_TexturesData[m_IsotermColors]);
				m_Inaccuracy.ReCalculate(m_scene.Construction, m_TexturesData[m_IsotermColors]);
				ResumeChanged(true);
			}
			catch (Exception ex) { throw new BaseEcxeption(ex); }
		}
		#endregion
		#region Service
		void m_CameraPosition_Changed(object sender, EventArgs e)
		{
			try
			{
				OnChanged();
			}
			catch (Exception ex) { throw new BaseEcxeption(ex); }
		}
		void m_Rotate_Changed(object sender, EventArgs e)
		{
			try
			{                 //вращение
				if (SceneDrawType == eSceneDrawType.None)
				{
					return;
				}

				// Each nonzero axis is turned into a rotation matrix and multiplied onto the
				// accumulated matrix. The axis is then zeroed, so each angle is applied only once.
				if (Rotate.X != 0 || Rotate.Y != 0 || Rotate.Z != 0)
				{
					Rotate.SuspendChanged();
					if (Rotate.X != 0)
					{
						// For 90° the angle is π/2, giving RotX[5] = RotX[10] = 0, RotX[6] = 1 and
						// RotX[9] = −1.
						float[] RotX = new float[16];						//создание матрицы поворота
						RotX[0] = 1; RotX[15] = 1;							//1  0  0  0		
						float q = Rotate.X * radian;									//0  E  0  0  
						RotX[5] = (float)Math.Cos(q);			//0  0 cos -sin
						RotX[10] = RotX[5]; RotX[6] = (float)Math.Sin(q);	//0  0 sin  cos
						RotX[9] = -RotX[6];
						// The new rotation is multiplied on the right of the stored matrix, so the
						// order in which X, Y and Z are processed affects the result.
						m_RotateMatrix = multiplymatrixes(4, m_RotateMatrix, RotX);						//перемножение матриц  поворота и текущей
						Rotate.X = 0;									//обнуление
					}
					if (Rotate.Y != 0)
					{
						float[] RotY = new float[16];						//cos 0 -sin E
						RotY[5] = 1; RotY[15] = 1;							// 0  1  0  0
						float q = Rotate.Y * radian;									// sin 0  cos 0
						RotY[0] = (float)Math.Cos(q); RotY[8] = (float)Math.Sin(q); //0  0  0  E
						RotY[2] = -RotY[8]; RotY[10] = RotY[0];
						m_RotateMatrix = multiplymatrixes(4, m_RotateMatrix, RotY);
						Rotate.Y = 0;
					}
					if (Rotate.Z != 0)
					{
						float[] RotZ = new float[16];						//cos -sin 0 0
						RotZ[10] = 1; RotZ[15] = 1;							//sin  cos 0 0
						float q = Rotate.Z * radian;									//0  0 E    0
						RotZ[0] = (float)Math.Cos(q); RotZ[1] = (float)Math.Sin(q); //0  0 0    E
						RotZ[4] = -RotZ[1]; RotZ[5] = RotZ[0];
						m_RotateMatrix = multiplymatrixes(4, m_RotateMatrix, RotZ);
						Rotate.Z = 0;
					}
					Rotate.ResumeChanged(false);
				}
				OnChanged();
			}
			catch (Exception ex) { throw new BaseEcxeption(ex); }
		}
		///Перемножение матриц n*n=n
		private float[] multiplymatrixes(int n, float[] a, float[] b)
		{
			try
			{
				// Row-major n×n product a·b. The result starts at zero because it is a new array,
				// and the inner loop adds each term into it.
				float[] result = new float[n * n];
				for (int i = 0; i < n; i++)
				{
					for (int j = 0; j < n; j++)
						for (int k = 0; k < n; k++)
							result[i * n + j] = result[i * n + j] + a[i * n + k] * b[k * n + j];
				}
				return result;
			}
			catch (Exception ex) { throw new BaseEcxeption(ex); }
		}
		#endregion
		#region Change events
		/// <summary>
		/// Nesting depth of SuspendChanged calls. Notifications go out only at zero, so every
		/// Suspend needs one matching Resume; a depth below zero also blocks them.
		/// </summary>
		private int m_SuspendLevel = 0;
		public void SuspendChanged()
		{
			m_SuspendLevel++;
		}
		/// <param name="strong">Нужно ли перестраивать маштабированые данные модели</param>
		protected void OnChanged(Boolean? strong = false)
		{
			try
			{
				// A view with no scene, such as one made by GetCopy, raises no notifications.
				if (m_SuspendLevel == 0 && m_scene != null)
				{
					m_scene.CallViewChanged(strong);
				}
			}
			catch (Exception ex) { throw new BaseEcxeption(ex); }
		}

		public void ResumeChanged()
		{
			try{
				ResumeChanged(false);
			}
			catch (Exception ex) { throw new BaseEcxeption(ex); }
		}
		public void ResumeChanged(Boolean? strong)
		{
			try{
				// The counter is lowered before notifying, so only the outermost Resume actually
				// reaches the scene.
				m_SuspendLevel--;
				OnChanged(strong);
			}
			catch (Exception ex) { throw new BaseEcxeption(ex); }
		}
		#endregion

		public SceneView GetCopy()
		{
			try
			{
				// The copy has no scene and therefore stays silent. The points are copied by
				// value, but the rotation matrix, textures and isotherm objects are shared with
				// this view.
				SceneView toReturn = new SceneView(null);
				toReturn.m_CameraPosition.CopyFrom(m_CameraPosition);
				toReturn.m_RotateStep = m_RotateStep;
				toReturn.m_zoomIndex = m_zoomIndex;
				toReturn.m_Rotate.CopyFrom(m_Rotate);
				toReturn.m_RotateMatrix = m_RotateMatrix;
				toReturn.m_SceneTemperatureType = m_SceneTemperatureType;
				toReturn.m_SelectedPolygonIndex = m_SelectedPolygonIndex;
				toReturn.m_LastClickCoordinate = m_LastClickCoordinate;
				toReturn.m_IsotermColors = m_IsotermColors;
				toReturn.m_WireType = m_WireType;
				toReturn.m_SceneDrawType = m_SceneDrawType;
				toReturn.m_ShowLegenda = m_ShowLegenda;
				toReturn.m_WireWidth = m_WireWidth;
				toReturn.m_WireColor = m_WireColor;
				toReturn.m_TexturesData = m_TexturesData;
				toReturn.m_Temperature = m_Temperature;
				toReturn.m_Inaccuracy = m_Inaccuracy;
				toReturn.m_DefaultObjectColor = m_DefaultObjectColor;
				return toReturn;
			}
			catch (Exception ex) { throw new BaseEcxeption(ex); }
		}

		public Boolean AreEqual(SceneView ret)
		{
			Boolean result;
			try
			{
				// The matrix, textures and isotherm data are compared by reference, consistent
				// with GetCopy sharing them; the points are compared by value.
				result = (ret.m_CameraPosition.IsEqual(m_CameraPosition) &&
					ret.m_RotateStep == m_RotateStep &&
					ret.m_zoomIndex == m_zoomIndex &&
					ret.m_Rotate.IsEqual(m_Rotate) &&
					ret.m_RotateMatrix == m_RotateMatrix &&
					ret.m_CameraPosition.IsEqual(m_CameraPosition) &&
					ret.m_IsotermColors == m_IsotermColors &&
					ret.m_WireType == m_WireType &&
					ret.m_SelectedPolygonIndex == m_SelectedPolygonIndex &&
					(ret.m_LastClickCoordinate == null ? m_LastClickCoordinate == null : ret.m_LastClickCoordinate.IsEqual(m_LastClickCoordinate)) &&
					ret.m_SceneDrawType == m_SceneDrawType &&
					ret.m_SceneTemperatureType == m_SceneTemperatureType &&
					ret.m_ShowLegenda == m_ShowLegenda &&
					ret.m_WireWidth == m_WireWidth &&
					ret.m_WireColor == m_WireColor &&
					ret.m_TexturesData == m_TexturesData &&
					ret.m_DefaultObjectColor == m_DefaultObjectColor &&
					ret.m_Temperature == m_Temperature &&
					ret.m_Inaccuracy == m_Inaccuracy);
			}
			catch (Exception ex) { throw new BaseEcxeption(ex); }
			return result;
		}
		/// <summary>
		/// Notifies the scene for this view, asking for a rescale only if the zoom differs from the
		/// previous view. That previous view is disposed here and must not be used afterwards.
		/// </summary>
		public void AfterViewChanged(SceneView lastView)
		{
			try
			{
				Boolean recalcScale = false;
				if (lastView != null)
				{
					if (lastView.ZoomIndex != this.ZoomIndex)
					{
						recalcScale = true;
					}
					((IDisposable)lastView).Dispose();

				}
				OnChanged(recalcScale);
			}
			catch (Exception ex) { throw new BaseEcxeption(ex); }
		}

		void IDisposable.Dispose()
		{
			try
			{
				// These go through the setters, so the scene can still be notified before m_scene
				// is cleared below.
				LastClickCoordinate = null;
				SelectedPolygonIndex = null;
				m_LastClickValue = null;

				m_CameraPosition.Changed -= new EventHandler(m_CameraPosition_Changed);
				m_Rotate.Changed -= new EventHandler(m_Rotate_Changed);
				m_CameraPosition = null;
				m_Rotate = null;
				m_Temperature = null;
				m_Inaccuracy = null;
				m_scene = null;
				m_SceneDrawType = eSceneDrawType.None;
				m_SceneTemperatureType = eSceneTemperatureType.None;
			}
			catch (Exception ex) { throw new BaseEcxeption(ex); }
		}
	}
}
