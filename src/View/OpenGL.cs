using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Temper.Controller;


namespace Temper.View
{
    /// <summary>
    /// Посстройка и вывод графики.
    /// </summary>
    public class OpenGL
    {
        /// <summary>
        /// Класс сцены с 3D объектом.
        /// </summary>
        Scene m_scene;

        //======================================================

        GRV11.GRMesh mGRMesh;
        /// <summary>
        /// Графическая переменная для вывода изображения из bitmap
        /// </summary>
        private Bitmap mHUDBitmap;
        /// <summary>
        /// Графическая переменная для вывода изображения из bitmap
        /// </summary>
        GRV11.GRTexture mHUDGRTexture;
        /// <summary>
        /// Список месторасположение определений в памяти компьютера, испльзующийся
        /// для отображения текста.
        /// </summary>
        int mLargeFontOpenGLDisplayListBase;
        int mSmallFontOpenGLDisplayListBase;

        GRV11.GR gr;

        GRV11.GRControl m_grControl;

        /// <summary>
        /// Соответствия измерителей числа текстур.
        /// </summary>
        SortedList<SceneView.eIsotermColors, int> m_TexturesIndex;

        /// <summary>
        /// Параметры проекции в трёхмерном пространстве.
        /// </summary>
        int[] iViewPort;
        double[] dMvMatrix;
        double[] dProjMatrix;

        /// <summary>
        /// Номер списка, загружайщего треугольники.
        /// </summary>
        int listDrawObjectsListId = -1;

        /// <summary>
        /// Флаг, указывающий, что список для рисования объектов актуален.
        /// </summary>
        bool listDrawObjectsListIsActual = false;

        /// <summary>
        /// Номер списка для выбора объекта.
        /// </summary>
        int listDrawObjectsSelectListId = -1;

        /// <summary>
        /// Флаг, указывающий, что список для выбора объекта актуален.
        /// </summary>
        bool listDrawObjectsSelectListIsActual = false;

        /// <summary>
        /// Номер списка для отрисовки линии растущей трещины.
        /// </summary>
        int listDrawWireListId = -1;

        /// <summary>
        /// Флаг, указывающий, что список отрисовки линии растущей трещины актуален.
        /// </summary>
        bool listDrawWireListIsActual = false;

        /// <summary>
        /// Временные переменные для определения параментров отрисовки.
        /// </summary>
        SceneView.eIsotermColors m_lIsotermColors;
        SceneView.eSceneDrawType m_lSceneDrawType;
        SceneView.eSceneTemperatureType m_SceneTemperatureType;
        float[] m_lXYZ;
        float[] m_lTemeraturesTextureCoord;
        int[] m_lConnection;
        Color m_lWireColor;
        SceneView.eWireType m_lWireType;
        byte m_lWireWidth;

        public OpenGL(Scene scene, GRV11.GRControl grControl)
        {
            m_scene = scene;
            m_scene.ViewChanged += new BoolParamHandler(m_scene_ViewChanged);

            m_grControl = grControl;

            mLargeFontOpenGLDisplayListBase = 0;
            mSmallFontOpenGLDisplayListBase = 0;

            mGRMesh = new GRV11.GRMesh();
            // The bitmap and texture are made here, but this class never draws them.
            mHUDBitmap = new Bitmap(1024, 128, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            mHUDGRTexture = new GRV11.GRTexture();

            //настройка обработчиков событий
            m_grControl.OpenGLStarted += new GRV11.GRControl.DelegateOpenGLStarted(OpenGLStarted);

            grControl.Paint += new PaintEventHandler(Paint);
            grControl.Resize += new EventHandler(grControl_Resize);
        }

        /// <summary>
        /// Функция определяет параметры отрисовки и запрашивает перерисовку.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="value">Вид перерисовки.</param>
        private void m_scene_ViewChanged(object sender, bool? value)
        {
            bool objects = false;
            bool surface = false;
            bool grids = false;

            // When nothing is shown, all three display lists are marked stale, so the next visible
            // frame rebuilds them from the current scene.
            if (m_scene.View.SceneDrawType == SceneView.eSceneDrawType.None)
            {
                objects = true;
                surface = true;
                grids = true;
            }
            else
            {
                // The arrays are compared by reference, not by content. Changing values inside the
                // same XYZ or Connection arrays triggers no rebuild; the scene has to assign new
                // arrays.
                if ((m_scene.Construction.XYZ != m_lXYZ) || (m_scene.Construction.Connection != m_lConnection))
                {
                    // переопределяем параметры, характиризуюзие объём                
                    m_lXYZ = m_scene.Construction.XYZ;
                    m_lConnection = m_scene.Construction.Connection;

                    objects = true;
                    surface = true;
                    grids = true;
                }

                // Dropping the isotherm data, or changing the draw mode, clears the cached texture
                // coordinates. The block below then takes the new data, if there is any, and
                // forces the body to be recompiled.
                if (((m_scene.View.IsotermData == null) && (m_lTemeraturesTextureCoord != null))
                    || (m_scene.View.SceneDrawType != m_lSceneDrawType))
                {
                    // отключаем отображение объёмов с объёмной раскраской.

                    m_lTemeraturesTextureCoord = null; // изотермы не показываем
                    m_lIsotermColors = m_scene.View.IsotermColors;
                    m_SceneTemperatureType = m_scene.View.SceneTemperatureType;
                    m_lSceneDrawType = m_scene.View.SceneDrawType;

                    objects = true;
                }

                if (m_scene.View.IsotermData != null)
                {
                    if ((m_scene.View.IsotermData.TextureCoord != m_lTemeraturesTextureCoord)
                        || (m_scene.View.IsotermColors != m_lIsotermColors)
                        || (m_scene.View.SceneTemperatureType != m_SceneTemperatureType)
                        || (m_scene.View.SceneDrawType != m_lSceneDrawType))
                    {
                        // переопределяем параметры, характиризуюзие объёмную отрисовку.
                        m_lTemeraturesTextureCoord = m_scene.View.IsotermData.TextureCoord; // координаты изолиний 
                        m_lIsotermColors = m_scene.View.IsotermColors; // цветовая схема 
                        m_SceneTemperatureType = m_scene.View.SceneTemperatureType; // отображение с изотермами или с интерполяцией текстурой
                        m_lSceneDrawType = m_scene.View.SceneDrawType; // режим демонстрации
                        objects = true;
                    }
                }

                if ((m_lWireColor != m_scene.View.WireColor) ||
                    (m_lWireType != m_scene.View.WireType) ||
                    (m_lWireWidth != m_scene.View.WireWidth))
                {
                    // переопределяем параметры отображения границ.
                    m_lWireColor = m_scene.View.WireColor;
                    m_lWireType = m_scene.View.WireType;
                    m_lWireWidth = m_scene.View.WireWidth;

                    grids = true;
                }
            }

            // The display lists are only marked stale here. They are rebuilt on the next Paint or
            // Pick, so this handler never needs an active OpenGL context.
            if (objects)
            {
                //отмечаем, что нужно перерисовать объёмы
                listDrawObjectsListIsActual = false;
            }

            if (surface)
            {
                //отмечаем, что нужно перерисовать списки с информацией о цветах объёма, для получения координаты на поверхности объёма
                listDrawObjectsSelectListIsActual = false;
            }

            if (grids)
            {
                //отмечаем, что нужно перерисовать список отображения сетки
                listDrawWireListIsActual = false;
            }
        }

        #region  настройка вызова OpenGL.

        /// <summary>
        /// This needs the control's GL context. If GetGR returns null, no fonts, textures or
        /// display lists are made, and Paint, which uses gr with no null check, fails.
        /// </summary>
        public void OpenGLStarted(GRV11.GRControl grControl)
        {
            gr = grControl.GetGR();

            if (gr == null)
                return;

            //устанавливаем текстурные шрифты.
            GRV11.GRSupport.SupportCreateBitmapFont(gr, grControl.GetHDC(), "Verdana", 14, ref mLargeFontOpenGLDisplayListBase);
            GRV11.GRSupport.SupportCreateBitmapFont(gr, grControl.GetHDC(), "Verdana", 10, ref mSmallFontOpenGLDisplayListBase);

            //разрешаем проверку глубины
            gr.glEnable(GRV11.GR.GL_DEPTH_TEST);

            // Определяем цвета текстур.
            InitTexture();
            // Создаём список объёмов.
            listDrawObjectsListId = gr.glGenLists(1);
            // Создаём список для определения координат объёмов.
            listDrawObjectsSelectListId = gr.glGenLists(1);
            // Создаём список для отображения сетки.
            listDrawWireListId = gr.glGenLists(1);
        }
        #endregion


        /// <summary>
        /// Функция перерисовывает кадр со сменой ориентации.
        /// </summary>
        private void grControl_Resize(object sender, EventArgs e)
        {
            CallRepaint(false);
        }

        /// <summary>
        /// Перерисовка окна.
        /// </summary>
        public void Paint(object sender, PaintEventArgs e)
        {
            //В случае минимизации окна размеры = 0. Заменяем их на 1.
            int w,h;
            // The size is taken from the grControl property, which returns the same control as
            // m_grControl.
            w = grControl.ClientRectangle.Size.Width;
            h = grControl.ClientRectangle.Size.Height;
            if (w <= 0) w = 1;
            if (h <= 0) h = 1;
            gr.glViewport(0, 0, w, h);

            // очищаем экран
            gr.glClearColor(0.5f, 0.5f, 0.5f, 1.0f);
            gr.glClear(GRV11.GR.GL_COLOR_BUFFER_BIT | GRV11.GR.GL_DEPTH_BUFFER_BIT);

            switch (m_scene.View.SceneDrawType)
            {
                case SceneView.eSceneDrawType.Discretiz:
                    SetZoom();
                    DrawAllObjectsWithLayers();
                    break;
                case SceneView.eSceneDrawType.Temperature:
                case SceneView.eSceneDrawType.Inaccuracy:
                    SetZoom();
                    DrawAllObjectsWithLayers();
                    if (m_scene.View.CanShowLegenda)
                    {
                        DrawLegenda();
                    }
                    break;
                case SceneView.eSceneDrawType.None:
                    break;
            }

            if (ValneTix.DebugInfo.IsDebug)
            {
                DrawDebugText();
            }

            CheckError();
            //рендерим OpenGL
            gr.wglSwapBuffers(m_grControl.GetHDC());
        }

        /// <summary>
        /// Функция инициализирует отрисовку объектов и выводит их, если нужно на экран.
        /// </summary>
        private void DrawAllObjectsWithLayers()
        {
            gr.glMatrixMode(GRV11.GR.GL_MODELVIEW);
            gr.glLoadIdentity();

            gr.glPushMatrix();
            SetupMatrix();
            DrawObjects(m_scene.View.SceneDrawType);
            gr.glPopMatrix();

            // Включён режим отображения растущей линии трещины.
            if (m_scene.View.CanShowWire)
            {
                gr.glPushMatrix();

                // Смещаем сетку на единицу к камере.
                gr.glTranslatef(0, 0, m_scene.View.Zoom.Shift);

                SetupMatrix();
                DrawLastClickPoint();
                DrawMaxPointInc();
                DrawWire();

                gr.glPopMatrix();
            }
            else
                if (m_scene.View.IsPoligonSelected) // нужно хотя бы отобразить точку.
                {
                    gr.glPushMatrix();

                    // Смещаем сетку на единицу к камере.
                    gr.glTranslatef(0, 0, m_scene.View.Zoom.Shift);

                    SetupMatrix();
                    DrawLastClickPoint();

                    gr.glPopMatrix();
                }
        }

        /// <summary>
        /// Функция задаёт новые координаты рабочего объёма с учёдом преобразований, сделанных мышью.
        /// </summary>
        private void SetupMatrix()
        {
            // Поворот текушей матрицей.
            gr.glTranslatef(-m_scene.View.CameraPosition.X, -(m_scene.View.CameraPosition.Y), -m_scene.View.CameraPosition.Z);
            gr.glMultMatrixf(m_scene.View.RotateMatrix);

            //перемещаем объём к началу координат для вращения вокруг своей оси
            gr.glTranslatef(-m_scene.Construction.CenterX, -m_scene.Construction.CenterY, -m_scene.Construction.CenterZ);
        }

        #region инициализация отрисовщика.

        /// <summary>
        /// Функция определяет порядок расположения полиганов в буфере для оптимизации отрисовки.
        /// </summary>
        /// <param name="drawType">Набор отображаемых полигонов.</param>
        private void DrawObjects(SceneView.eSceneDrawType drawType)
        {
            // The display list freezes the geometry together with the texture and filter settings,
            // and it is recompiled only when m_scene_ViewChanged marks it stale. A change that
            // does not raise ViewChanged is not shown.
            if (!listDrawObjectsListIsActual)
            {
                gr.glNewList(listDrawObjectsListId, GRV11.GR.GL_COMPILE);

                switch (drawType)
                {
                    case SceneView.eSceneDrawType.Temperature:
                        DrawTemperatures();
                        break;
                    case SceneView.eSceneDrawType.Inaccuracy:
                        DrawInaccuracy();
                        break;
                    case SceneView.eSceneDrawType.Discretiz:
                        DrawDiscretiz();
                        break;
                }

                gr.glEndList();
                // The flag is set only after glEndList completes. If drawing inside the list
                // throws, the list is rebuilt on the next frame.
                listDrawObjectsListIsActual = true;
            }
            gr.glCallList(listDrawObjectsListId);
        }


        /// <summary>
        /// Генерация объёмов с текстурами температур со светотенями.
        /// </summary>
        private void DrawTemperatures()
        {
            gr.glEnable(GRV11.GR.GL_TEXTURE_1D);
            // выделяем текстуру.
            gr.glBindTexture(GRV11.GR.GL_TEXTURE_1D, m_TexturesIndex[m_scene.View.IsotermColors]);

            gr.glPolygonMode(GRV11.GR.GL_FRONT_AND_BACK, GRV11.GR.GL_FILL);
            // устанавливаем текуший цвет
            gr.glColor4f(1f, 1f, 1f, 1f);

            // Настройка карты текстур.
            // Уменьшение размера текстуры.
            if (m_scene.View.SceneTemperatureType == SceneView.eSceneTemperatureType.TemperatureIsoterm)
            {
                // отображаем в виде набора изолиний. Оставляем как есть.
                gr.glTexParameterf(GRV11.GR.GL_TEXTURE_1D, GRV11.GR.GL_TEXTURE_MIN_FILTER, GRV11.GR.GL_LINEAR);
                gr.glTexParameterf(GRV11.GR.GL_TEXTURE_1D, GRV11.GR.GL_TEXTURE_MAG_FILTER, GRV11.GR.GL_LINEAR);
            }
            else
                if (m_scene.View.SceneTemperatureType == SceneView.eSceneTemperatureType.TemperatureTexture)
                {
                    // отображаем полной текстурой. Меняем масштабирование: нарезаем не изолинии, а всю сетку.
                    gr.glTexParameterf(GRV11.GR.GL_TEXTURE_1D, GRV11.GR.GL_TEXTURE_MIN_FILTER, GRV11.GR.GL_NEAREST);
                    gr.glTexParameterf(GRV11.GR.GL_TEXTURE_1D, GRV11.GR.GL_TEXTURE_MAG_FILTER, GRV11.GR.GL_NEAREST);
                }

            // передача вершин и коорданат текстур в буфер обмена
            gr.glEnableClientState(GRV11.GR.GL_VERTEX_ARRAY); //разрешаем передачу вершин  
            gr.glEnableClientState(GRV11.GR.GL_TEXTURE_COORD_ARRAY); // разрешаем передачу координат текстур

            gr.glVertexPointer(3, GRV11.GR.GL_FLOAT, 0, m_scene.Construction.XYZ);

            // There is one texture coordinate per vertex. TextureCoord must be at least as long as
            // XYZ divided by 3, or the driver reads past the array.
            gr.glTexCoordPointer(1, GRV11.GR.GL_FLOAT, 0, m_scene.View.IsotermData.TextureCoord);

            // рисуем по индексам по единственному (в данном случае) virtual buffer object буферу
            gr.glDrawElements(GRV11.GR.GL_QUADS, m_scene.Construction.Connection.Length, GRV11.GR.GL_UNSIGNED_INT, m_scene.Construction.Connection);

            // закрываем доступ к данным
            gr.glDisableClientState(GRV11.GR.GL_TEXTURE_COORD_ARRAY);
            gr.glDisableClientState(GRV11.GR.GL_VERTEX_ARRAY);

            gr.glDisable(GRV11.GR.GL_TEXTURE_1D);
        }

        private void DrawInaccuracy()
        {
            int[] indexesArray = m_scene.Construction.Connection;
            float[] XYZArray = m_scene.Construction.XYZ;

            gr.glEnable(GRV11.GR.GL_TEXTURE_1D);
            // выделяем текстуру.
            gr.glBindTexture(GRV11.GR.GL_TEXTURE_1D, m_TexturesIndex[m_scene.View.IsotermColors]);

            gr.glPolygonMode(GRV11.GR.GL_FRONT_AND_BACK, GRV11.GR.GL_FILL);
            // устанавливаем текуший цвет
            gr.glColor4f(1f, 1f, 1f, 1f);
            // отображаем полной текстурой. Меняем масштабирование: нарезаем не изолинии, а всю сетку.
            gr.glTexParameterf(GRV11.GR.GL_TEXTURE_1D, GRV11.GR.GL_TEXTURE_MIN_FILTER, GRV11.GR.GL_NEAREST);
            gr.glTexParameterf(GRV11.GR.GL_TEXTURE_1D, GRV11.GR.GL_TEXTURE_MAG_FILTER, GRV11.GR.GL_NEAREST);

            // передача вершин и коорданат текстур
            gr.glBegin(GRV11.GR.GL_QUADS);

            // Connection holds four vertex indices per quad, and each index is multiplied by 3 to
            // reach its x, y, z in XYZ. Any leftover indices that do not make a full quad are
            // ignored.
            for (int quad = 0; quad < m_scene.Construction.Connection.Length / 4; quad++)
            {
                int ipos = quad * 4;
                // Here TextureCoord holds one value per quad, not per vertex, so each face gets
                // one flat colour band. Its length must be at least Connection.Length / 4.
                float tCoord = m_scene.View.IsotermData.TextureCoord[quad];
                int pos;

                gr.glTexCoord1f(tCoord);
                pos = indexesArray[ipos]*3;
                gr.glVertex3f(XYZArray[pos], XYZArray[pos + 1], XYZArray[pos + 2]);

                gr.glTexCoord1f(tCoord);
                pos = indexesArray[ipos + 1]*3;
                gr.glVertex3f(XYZArray[pos], XYZArray[pos + 1], XYZArray[pos + 2]);

                gr.glTexCoord1f(tCoord);
                pos = indexesArray[ipos + 2]*3;
                gr.glVertex3f(XYZArray[pos], XYZArray[pos + 1], XYZArray[pos + 2]);
                
                gr.glTexCoord1f(tCoord);
                pos = indexesArray[ipos + 3]*3;
                gr.glVertex3f(XYZArray[pos], XYZArray[pos + 1], XYZArray[pos + 2]);
            }

            gr.glEnd();

            gr.glDisable(GRV11.GR.GL_TEXTURE_1D);
        }

        /// <summary>
        /// Генерация сетки объёмных объёмов.
        /// </summary>
        private void DrawDiscretiz()
        {
            // передача вершин и коорданат текстур в буфер обмена
            gr.glEnableClientState(GRV11.GR.GL_VERTEX_ARRAY); //разрешаем передачу вершин  
            gr.glPolygonMode(GRV11.GR.GL_FRONT_AND_BACK, GRV11.GR.GL_FILL);

            gr.glColor4ub(m_scene.View.DefaultObjectColor.R, m_scene.View.DefaultObjectColor.G,
                m_scene.View.DefaultObjectColor.B, m_scene.View.DefaultObjectColor.A);

            gr.glVertexPointer(3, GRV11.GR.GL_FLOAT, 0, m_scene.Construction.XYZ);

            // рисуем по индексам по единственному (в данном случае) virtual buffer object буферу
            gr.glDrawElements(GRV11.GR.GL_QUADS, m_scene.Construction.Connection.Length, GRV11.GR.GL_UNSIGNED_INT, m_scene.Construction.Connection);

            // закрываем доступ к данным
            gr.glDisableClientState(GRV11.GR.GL_TEXTURE_COORD_ARRAY);
            gr.glDisableClientState(GRV11.GR.GL_VERTEX_ARRAY); 
        }

        #endregion


        /// <summary>
        /// Генерация набора объёмов, умеющих показывать свои координаты цветом.
        /// </summary>
        private void DrawOneColorWithName()
        {
            if (!listDrawObjectsSelectListIsActual)
            {
                int quad;
                // Индекс цвета.
                int colorID = (Color.Black.ToArgb() + 1);

                int indI;
                int[] indexesArray = m_scene.Construction.Connection;
                float[] XYZArray = m_scene.Construction.XYZ;

                gr.glNewList(listDrawObjectsSelectListId, GRV11.GR.GL_COMPILE);
                gr.glPolygonMode(GRV11.GR.GL_FRONT_AND_BACK, GRV11.GR.GL_FILL);

                gr.glBegin(GRV11.GR.GL_QUADS);

                // рисуем каждый четырёхугольник своим цветом

                for (quad = 0; quad < m_scene.Construction.Connection.Length / 4; quad++)
                {
                    // Цвет, кодирующий номер четырёхугольника.
                    Color colorCheck = Color.FromArgb(colorID + quad);
                    indI = quad * 4;

                    gr.glColor3ub(colorCheck.R, colorCheck.G, colorCheck.B);

                    gr.glVertex3f(XYZArray[indexesArray[indI] * 3],
                                XYZArray[indexesArray[indI] * 3 + 1],
                                XYZArray[indexesArray[indI] * 3 + 2]);

                    gr.glVertex3f(XYZArray[indexesArray[indI + 1] * 3],
                                XYZArray[indexesArray[indI + 1] * 3 + 1],
                                XYZArray[indexesArray[indI + 1] * 3 + 2]);

                    gr.glVertex3f(XYZArray[indexesArray[indI + 2] * 3],
                                XYZArray[indexesArray[indI + 2] * 3 + 1],
                                XYZArray[indexesArray[indI + 2] * 3 + 2]);

                    gr.glVertex3f(XYZArray[indexesArray[indI + 3] * 3],
                                XYZArray[indexesArray[indI + 3] * 3 + 1],
                                XYZArray[indexesArray[indI + 3] * 3 + 2]);
                }

                gr.glEnd();
                gr.glEndList();
                listDrawObjectsSelectListIsActual = true;
            }
            gr.glCallList(listDrawObjectsSelectListId);
        }

        /// <summary>
        /// Функция строит сетку объёмов; полупрозрачную сетку рисует со смешиванием цветов.
        /// </summary>
        private void DrawWire()
        {
            if (!listDrawWireListIsActual)
            {
                gr.glNewList(listDrawWireListId, GRV11.GR.GL_COMPILE);

                bool isTranslucent;
                Color alpha = m_scene.View.WireColor;
                // Only a colour that is not fully opaque switches alpha blending on, and it is
                // switched off again inside the same list.
                isTranslucent = alpha.A < 255;

                if (isTranslucent)
                {
                    gr.glEnable(GRV11.GR.GL_BLEND);
                    gr.glBlendFunc(GRV11.GR.GL_SRC_ALPHA, GRV11.GR.GL_ONE_MINUS_SRC_ALPHA);
                }

                // Back faces are culled so only the faces turned towards the camera show as wires
                // or points. Culling is turned off again before the list ends, so later passes are
                // not affected.
                gr.glEnable(GRV11.GR.GL_CULL_FACE);

                gr.glColor4ub(m_scene.View.WireColor.R, m_scene.View.WireColor.G, m_scene.View.WireColor.B, m_scene.View.WireColor.A);

                if (m_scene.View.WireType == SceneView.eWireType.WireFrame)
                {
                    gr.glPolygonMode(GRV11.GR.GL_FRONT_AND_BACK, GRV11.GR.GL_LINE);
                    gr.glLineWidth(m_scene.View.WireWidth);
                    gr.glEnableClientState(GRV11.GR.GL_VERTEX_ARRAY);
                }
                else
                    if (m_scene.View.WireType == SceneView.eWireType.PointFrame)
                    {
                        gr.glPolygonMode(GRV11.GR.GL_FRONT_AND_BACK, GRV11.GR.GL_POINT);
                        gr.glPointSize(m_scene.View.WireWidth);
                    }

                gr.glEnableClientState(GRV11.GR.GL_VERTEX_ARRAY);
                // Инициализируем отрисовку рабочего объёма с его смещениями.

                gr.glVertexPointer(3, GRV11.GR.GL_FLOAT, 0, m_scene.Construction.XYZ);

                // определяем в каком порядке и какие объекты нужно нарисовать.
                gr.glDrawElements(GRV11.GR.GL_QUADS, m_scene.Construction.Connection.Length, GRV11.GR.GL_UNSIGNED_INT, m_scene.Construction.Connection);
                gr.glDisableClientState(GRV11.GR.GL_VERTEX_ARRAY);

                gr.glDisable(GRV11.GR.GL_CULL_FACE);

                if (isTranslucent)
                {
                    gr.glDisable(GRV11.GR.GL_BLEND);
                }
                gr.glEndList();

                listDrawWireListIsActual = true;
            }

            gr.glCallList(listDrawWireListId);
        }

        /// <summary>
        /// Функция отображает точку последнего движения мыши.
        /// </summary>
        private void DrawLastClickPoint()
        {
            if (m_scene.View.IsPoligonSelected)
            {
                float x = m_scene.View.LastClickCoordinate.X;
                float y = m_scene.View.LastClickCoordinate.Y;
                float z = m_scene.View.LastClickCoordinate.Z;

                // A small yellow point is drawn first and then a larger black one at the same
                // spot. The depth test passes on equal depth only for the first, so the black
                // point shows as a ring around the yellow centre.
                gr.glPointSize(4.0f);
                Color c = Color.Yellow;
                gr.glColor3ub(c.R, c.G, c.B);

                gr.glBegin(GRV11.GR.GL_POINTS);

                gr.glVertex3f(x, y, z);

                gr.glEnd();

                gr.glPointSize(6.0f);

                c = Color.Black;
                gr.glColor3ub(c.R, c.G, c.B);

                gr.glBegin(GRV11.GR.GL_POINTS);

                gr.glVertex3f(x, y, z);

                gr.glEnd();
            }
        }

        /// <summary>
        /// Функция отображает максимальную растущую и теоретическую максимальную растущую точки.
        /// </summary>
        private void DrawMaxPointInc()
        {
            // Several fixed slots of FullArray.Array are read here as flags and as x, y, z
            // triples. The array must hold at least 25 items, or an index exception is thrown
            // while drawing.
            if (m_scene.View.IsPoligonSelected && (m_scene.Construction.FullArray.Array[20] == 4))
            {
                float x = m_scene.Construction.FullArray.Array[10];
                float y = m_scene.Construction.FullArray.Array[11];
                float z = m_scene.Construction.FullArray.Array[12];

                gr.glPointSize(5f);
                Color c = Color.White;
                gr.glColor3ub(c.R, c.G, c.B);

                gr.glBegin(GRV11.GR.GL_POINTS);

                gr.glVertex3f(x, y, z);

                gr.glEnd();

                gr.glPointSize(6f);

                c = Color.Black;
                gr.glColor3ub(c.R, c.G, c.B);

                gr.glBegin(GRV11.GR.GL_POINTS);

                gr.glVertex3f(x, y, z);

                gr.glEnd();
            }
            if ((m_scene.Construction.FullArray.Array[16] == 0) || (m_scene.Construction.FullArray.Array[19] != -1))
            {
                float x = m_scene.Construction.FullArray.Array[22];
                float y = m_scene.Construction.FullArray.Array[23];
                float z = m_scene.Construction.FullArray.Array[24];

                gr.glPointSize(5f);
                Color c = Color.White;
                gr.glColor3ub(c.R, c.G, c.B);

                gr.glBegin(GRV11.GR.GL_POINTS);

                gr.glVertex3f(x, y, z);

                gr.glEnd();

                gr.glPointSize(6f);

                c = Color.Black;
                gr.glColor3ub(c.R, c.G, c.B);

                gr.glBegin(GRV11.GR.GL_POINTS);

                gr.glVertex3f(x, y, z);

                gr.glEnd();
            }
        }

        /// <summary>
        /// Функция устанаваливает режим просмотра построенных объёмов в 3D.
        /// </summary>
        private void SetZoom()
        {
            // Paint and Pick run it before drawing, so each frame uses the current zoom.
            gr.glMatrixMode(GRV11.GR.GL_PROJECTION);
            gr.glLoadIdentity();
            SetZoomOnly();
        }

        /// <summary>
        /// Функция, задающая размер отображаемого в 3D пространства.
        /// </summary>
        private void SetZoomOnly()
        {
            //В случае минимизации окна размеры = 0. Заменяем их на 1.
            int w, h;
            w = grControl.ClientRectangle.Size.Width;
            h = grControl.ClientRectangle.Size.Height;
            if (w <= 0) w = 1;
            if (h <= 0) h = 1;

            // Добавляем к размеру поля единицы для иксов и игреков.
            float zoom = m_scene.View.Zoom.Zoom;

            // The projection is orthographic and scaled by the window size in pixels, so resizing
            // does not stretch the body. The 0.0001 keeps the volume from collapsing to zero width
            // when the zoom is 0. Near and far are given as 100000 and -100000, which reverses the
            // depth direction.
            gr.glOrtho(w * (zoom + 0.0001) * -1, w * (zoom + 0.0001), h * (zoom + 0.0001) * -1, h * (zoom + 0.0001), 100000, -100000);
        }

        //детектор отрисованного элемента
        public int? Pick(int x, int y)
        {
            if (m_scene.View.SceneDrawType != SceneView.eSceneDrawType.None)
            {
                // очищаем экран
                gr.glClearColor(0.0f, 0.0f, 0.0f, 1.0f);
                gr.glClear(GRV11.GR.GL_COLOR_BUFFER_BIT | GRV11.GR.GL_DEPTH_BUFFER_BIT);
                gr.glMatrixMode(GRV11.GR.GL_MODELVIEW);

                // задание работы с буффером  
                gr.glLoadIdentity();
                // устанавливаем камеру    
                SetupMatrix();

                SetZoom();
                // The pick pass runs without textures, blending or lighting changes, so each pixel
                // keeps its exact face colour. If anything blended or filtered these colours, the
                // decoded index would point at the wrong face.
                DrawOneColorWithName();

                //После отрисовки ячеек, сохраняем матрицу отображения.
                //Это позволит определить 3D позиции мыши с учётом масштабирования и смешения.
                SaveMatrix();

                Byte[] color = new Byte[30];
                // Window y grows downwards and OpenGL pixel rows grow upwards, so the row is
                // flipped against the control height. Only the first three bytes of the array are
                // filled, since one RGB pixel is read.
                gr.glReadPixels(x, grControl.Height - 1 - y, 1, 1, GRV11.GR.GL_RGB, GRV11.GR.GL_UNSIGNED_BYTE, color);

                // Each face is drawn in a flat colour equal to 0xFF000001 plus its index, so the
                // RGB bytes hold the index plus one. Subtracting one turns the black clear colour
                // (0,0,0) into -1, meaning no face was hit. Example: bytes (0, 1, 5) give 0*65536
                // + 1*256 + 5 - 1 = 260.
                int idElement = color[0] * 65536 + color[1] * 256 + color[2] - 1;

                if (idElement != -1)
                {
                    return idElement;
                }
            }
            return null;
        }

        /// <summary>
        /// Функция запоминает матрицу видового окна OpenGL.
        /// </summary>
        private void SaveMatrix()
        {
            iViewPort = new int[16];
            dMvMatrix = new double[16];
            dProjMatrix = new double[16];

            gr.glGetIntegerv(GRV11.GR.GL_VIEWPORT, iViewPort);
            gr.glGetDoublev(GRV11.GR.GL_MODELVIEW_MATRIX, dMvMatrix);
            gr.glGetDoublev(GRV11.GR.GL_PROJECTION_MATRIX, dProjMatrix);
        }
        /// <summary>
        /// Функция определяет координату нужной грани в 3D на основании 
        /// плоскости выделеной точки и расположения курсора мыши.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public Point3d GetFaceCoord(int x, int y)
        {
            Point3d result = new Point3d();
            if (m_scene.View.IsPoligonSelected)
            {
                // Получаем параметры экрана и матриц проекции.

                int realy = iViewPort[3] - y - 1;
                double wx = 0;
                double wy = 0;
                double wz = 0;

                // The calls pushed here do not change the projection actually used, because
                // unprojecting relies only on the saved matrices. The push and pop keep the
                // modelview stack balanced.
                gr.glPushMatrix();
                SetupMatrix();
                SetZoomOnly();

                // Определяем одну и ту же точку на первой и второй сетках.
                gr.gluUnProject(x, realy, 0, dMvMatrix, dProjMatrix, iViewPort, ref wx, ref wy, ref wz);
                Vector3 pos1 = new Vector3(wx, wy, wz);
                gr.gluUnProject(x, realy, 1, dMvMatrix, dProjMatrix, iViewPort, ref wx, ref wy, ref wz);
                Vector3 posLine = Vector3.Normalize(pos1 - new Vector3(wx, wy, wz));
                //ориентируем нормированный вектор Pos(x,y,z)-posLine(x,y,z) в сторону камеры
                gr.glPopMatrix();

                // Проверяем, попадает ли определённая линия на выделеную плоскость. 
                // Обратная плоскости нам не важна, т.к. она не мешает объёму.

                // Берём координаты выделеного полигона.
                Point3d[] axis = m_scene.View.GetSelectedPolygonCoords; //массив вершин четырёхугольника
                Vector3 posAxis = new Vector3(axis[1].X, axis[1].Y, axis[1].Z);       //первая вершина четырёхугольника

                Vector3 vectorAxis1 = new Vector3(axis[0].X, axis[0].Y, axis[0].Z) - posAxis; //вектор от первой диагонали
                Vector3 vectorAxis2 = new Vector3(axis[2].X, axis[2].Y, axis[2].Z) - posAxis; //вектор от второй диагонали

                // The normal comes from vertex 1 and its two neighbours, vertices 0 and 2, so the
                // quad is treated as planar. If the three vertices are collinear, the cross
                // product is zero and normalising it gives no usable plane.
                Vector3 normalAxis = Vector3.Normalize(vectorAxis2.CrossProduct(vectorAxis1));
                //нормаль для четырёхугольника

                // Вычисляем D для плоскости.
                double D = -(posAxis.X * normalAxis.X + posAxis.Y * normalAxis.Y + posAxis.Z * normalAxis.Z);

                // Смотрим, попадает ли определённая линия на искомую плоскость.
                double accord = normalAxis.X * posLine.X + normalAxis.Y * posLine.Y + normalAxis.Z * posLine.Z;
                if (accord != 0)
                {
                    // The ray is p(t) = pos1 + posLine·t. Substituting it into n·p + D = 0 gives t
                    // = -(n·pos1 + D)/(n·posLine). For example, with the plane z = 0, pos1.z = 5
                    // and posLine.z = -1, t = -5 / -1 = 5, which gives z = 0.
                    double z = -(normalAxis.X * pos1.X + normalAxis.Y * pos1.Y + normalAxis.Z * pos1.Z + D);
                    double time = z / accord;

                    // вычисляем точку пересечения
                    result.X = (float)(pos1.X + posLine.X * time);
                    result.Y = (float)(pos1.Y + posLine.Y * time);
                    result.Z = (float)(pos1.Z + posLine.Z * time);
                }
            }

            return result;
        }

        /// <summary>
        /// Отображение легенды цветов.
        /// </summary>
        private void DrawLegenda()
        {
            bool bwasDepthTesting = false;
            bool bwasCullFaces = false;

            // Если высота нулевая, то на экран выводить нечего.
            if (grControl.ClientSize.Height < 1)
            {
                return;
            }

            // Сохраняем состояние свойств OpenGL.
            bwasDepthTesting = gr.glIsEnabled(GRV11.GR.GL_DEPTH_TEST) == GRV11.GR.GL_TRUE;
            bwasCullFaces = gr.glIsEnabled(GRV11.GR.GL_CULL_FACE) == GRV11.GR.GL_TRUE;

            // Отключаем тестирование глубины и отсечение обратных поверхностей.
            if (bwasDepthTesting)
                gr.glDisable(GRV11.GR.GL_DEPTH_TEST);
            if (bwasCullFaces)
                gr.glDisable(GRV11.GR.GL_CULL_FACE);

            // Сохраняем текущие матрицы OpenGL.
            gr.glMatrixMode(GRV11.GR.GL_PROJECTION);
            gr.glPushMatrix();
            gr.glMatrixMode(GRV11.GR.GL_MODELVIEW);
            gr.glPushMatrix();

            // Загружаем новые матрицы.
            gr.glMatrixMode(GRV11.GR.GL_PROJECTION);
            gr.glLoadIdentity();
            gr.glOrtho(0.0, (grControl.ClientSize.Width - 1.0), 0.0, (grControl.ClientSize.Height - 1.0), -100.0, +100.0);

            gr.glMatrixMode(GRV11.GR.GL_MODELVIEW);
            gr.glLoadIdentity();

            #region Пременные для вывода.
            // установим некоторые параметры отображения и координаты вывода.
            int iWidth = grControl.ClientSize.Width;
            int iHeight = grControl.ClientSize.Height;
            int shiftPixelY = 30;
            int textShiftX = 10;
            int textShiftY = 10;
            int modelSize = 13;
            int modelOffsetX = -5;

            int legendLength = m_scene.View.IsotermData.Legenda.Length;

            // Определяем высоту представителя цвета.
            int colorY = iHeight - 70 - modelSize + shiftPixelY;
            // Определяем горизонтальное смещение.
            int colorX = iWidth - 70;

            #endregion

            #region Заполняем данные для отображения.
            // There are legendLength values, so there are legendLength - 1 colour boxes between
            // them. For each box there are 4 vertices of 3 floats and 4 texture coordinates. An
            // empty legend gives a negative size and an exception.
            float[] mArrayLegenda = new float[(legendLength - 1) * 12];
            float[] mArrayTexture = new float[(legendLength - 1) * 4];

            int[] mArrayIndex = new int[(legendLength - 1) * 4];

            // Могут появиться пробелы между квадратами, тогда делаем их смещение в пикселах на величину inaccuracy.
            int inaccuracy = 5;

            // Параметр для нумерации цвета квадратов на градиенте.
            float invertNum;

            for (int i = 0; i < legendLength - 1; i++)
            {
                mArrayLegenda[0 + i * 12] = colorX + modelOffsetX - inaccuracy; mArrayLegenda[1 + i * 12] = colorY + 1; mArrayLegenda[2 + i * 12] = 0;
                mArrayLegenda[3 + i * 12] = colorX + modelSize + modelOffsetX + inaccuracy; mArrayLegenda[4 + i * 12] = colorY + 1; mArrayLegenda[5 + i * 12] = 0;
                mArrayLegenda[6 + i * 12] = colorX + modelSize + modelOffsetX + inaccuracy; mArrayLegenda[7 + i * 12] = colorY + modelSize; mArrayLegenda[8 + i * 12] = 0;
                mArrayLegenda[9 + i * 12] = colorX + modelOffsetX - inaccuracy; mArrayLegenda[10 + i * 12] = colorY + modelSize; mArrayLegenda[11 + i * 12] = 0;

                mArrayIndex[0 + i * 4] = 0 + i * 4;
                mArrayIndex[1 + i * 4] = 1 + i * 4;
                mArrayIndex[2 + i * 4] = 2 + i * 4;
                mArrayIndex[3 + i * 4] = 3 + i * 4;

                invertNum = (legendLength - 1f);
                // This simplifies to (legendLength - i - 2) / 32, which maps each box to one of
                // the 32 texels of the 1D texture. The topmost box (i = 0) gets the highest band.
                // The added 0.015 moves the sample toward the middle of a texel, which is about
                // 1/64 wide.
                mArrayTexture[0 + i * 4] = (((legendLength - i - 2) / invertNum) * (invertNum / 32));
                // Смещение на полтонны для более контрастного отображения.
                mArrayTexture[0 + i * 4] += 0.015f;

                mArrayTexture[1 + i * 4] = mArrayTexture[0 + i * 4];
                mArrayTexture[2 + i * 4] = mArrayTexture[0 + i * 4];
                mArrayTexture[3 + i * 4] = mArrayTexture[0 + i * 4];

                // Each box is placed 29 pixels below the previous one, matching the step used for
                // the text labels below, so each label lines up with its box.
                colorY -= (shiftPixelY - 1);
            }

            // Определяем верхнюю границу прямоугольника.
            colorY = iHeight - 15;
            // Определяем горизонтальное смещение.
            colorX = iWidth - 100;

            // Определяем координаты для прямоугольника с названием.
            int QuadBG_x1 = colorX;
            int QuadBG_y1 = colorY;
            int QuadBG_x2 = colorX + 65;
            // The background height is fixed at 630 pixels whatever the number of legend entries.
            // It goes below the window bottom when the window is shorter than that.
            int QuadBG_y2 = colorY - 630; // Смещение в месте с размером прямоугольника.

            // Рисуем прямоугольник.
            gr.glEnable(GRV11.GR.GL_BLEND);
            gr.glBlendFunc(GRV11.GR.GL_SRC_ALPHA, GRV11.GR.GL_ONE_MINUS_SRC_ALPHA);

            gr.glPolygonMode(GRV11.GR.GL_FRONT_AND_BACK, GRV11.GR.GL_FILL);
            gr.glColor4ub(109, 121, 255, 200);

            gr.glBegin(GRV11.GR.GL_QUADS);
            gr.glVertex2i(QuadBG_x1, QuadBG_y1);
            gr.glVertex2i(QuadBG_x1, QuadBG_y2);
            gr.glVertex2i(QuadBG_x2, QuadBG_y2);
            gr.glVertex2i(QuadBG_x2, QuadBG_y1);
            gr.glEnd();

            gr.glDisable(GRV11.GR.GL_BLEND);

            // Рисуем контур прямоугольника.
            gr.glColor4f(1, 1, 1, 1);
            gr.glPolygonMode(GRV11.GR.GL_FRONT_AND_BACK, GRV11.GR.GL_LINE);
            gr.glLineWidth(1f);
            gr.glBegin(GRV11.GR.GL_QUADS);
            gr.glVertex2i(QuadBG_x1, QuadBG_y1);
            gr.glVertex2i(QuadBG_x1, QuadBG_y2);
            gr.glVertex2i(QuadBG_x2, QuadBG_y2);
            gr.glVertex2i(QuadBG_x2, QuadBG_y1);
            gr.glEnd();

            #endregion

            #region Отображение кубика с градиентом.

            gr.glBindTexture(GRV11.GR.GL_TEXTURE_1D, m_TexturesIndex[m_scene.View.IsotermColors]);
            gr.glColor4f(1, 1, 1, 1);

            // Blending is already disabled here, so this blend function does not affect the boxes.
            // It only remains as state for later blending.
            gr.glBlendFunc(GRV11.GR.GL_SRC_ALPHA, GRV11.GR.GL_ZERO);

            gr.glPolygonMode(GRV11.GR.GL_FRONT_AND_BACK, GRV11.GR.GL_FILL);
            gr.glEnable(GRV11.GR.GL_TEXTURE_1D);
            gr.glColor4f(1, 1, 1, 1);
            gr.glEnableClientState(GRV11.GR.GL_VERTEX_ARRAY);
            gr.glEnableClientState(GRV11.GR.GL_TEXTURE_COORD_ARRAY);

            gr.glVertexPointer(3, GRV11.GR.GL_FLOAT, 0, mArrayLegenda);
            gr.glTexCoordPointer(1, GRV11.GR.GL_FLOAT, 0, mArrayTexture);

            // рисуем по индексам по единственному (в данном случае) virtual buffer object буферу
            gr.glDrawElements(GRV11.GR.GL_QUADS, mArrayIndex.Length, GRV11.GR.GL_UNSIGNED_INT, mArrayIndex);

            gr.glDisableClientState(GRV11.GR.GL_TEXTURE_COORD_ARRAY);
            gr.glDisable(GRV11.GR.GL_TEXTURE_1D);

            // Контур для кубиков градиента.
            gr.glPolygonMode(GRV11.GR.GL_FRONT_AND_BACK, GRV11.GR.GL_LINE);
            gr.glColor4f(1, 1, 1, 1);
            gr.glLineWidth(1.5f);

            gr.glBlendFunc(GRV11.GR.GL_SRC_ALPHA, GRV11.GR.GL_ZERO);
            gr.glEnableClientState(GRV11.GR.GL_VERTEX_ARRAY);

            gr.glVertexPointer(3, GRV11.GR.GL_FLOAT, 0, mArrayLegenda);

            // Рисуем по индексам по единственному (в данном случае) virtual buffer object буферу.
            gr.glDrawElements(GRV11.GR.GL_QUADS, mArrayIndex.Length, GRV11.GR.GL_UNSIGNED_INT, mArrayIndex);

            gr.glDisableClientState(GRV11.GR.GL_VERTEX_ARRAY);

            #endregion

            #region Отображение текстовых меток на градиенте.

            // Определяем высоту представителя цвета.
            colorY = iHeight - 45;
            // Определяем горизонтальное смещение.
            colorX = iWidth - 100;

            // Рисуем самими кубиками для большей точности переданных данных. Идём с конца, чтобы писать сверху-вниз.
            for (int i = legendLength - 1; i >= 0; --i)
            {
                // Выводим числа.
                DrawTextUsingPolygonFont(colorX + textShiftX, colorY + textShiftY, m_scene.View.IsotermData.Legenda[i].ToString(".00"));
                colorY -= (shiftPixelY - 1);
            }
            #endregion

            // Возвращаем предыдущие матрицы OpenGL.
            gr.glMatrixMode(GRV11.GR.GL_MODELVIEW);
            gr.glPopMatrix();
            gr.glMatrixMode(GRV11.GR.GL_PROJECTION);
            gr.glPopMatrix();

            // Задняя поверхность меняется на переднюю.
            // Восстанавливаем OpenGL флаг задней поверхности
            gr.glFrontFace(GRV11.GR.GL_CCW);

            // Восстанавливаем предыдущие свойства OpenGL.
            if (bwasDepthTesting) gr.glEnable(GRV11.GR.GL_DEPTH_TEST);
            if (bwasCullFaces) gr.glEnable(GRV11.GR.GL_CULL_FACE);
        }

        /// <summary>
        /// This saves and restores the same state as DrawLegenda, but draws nothing between the two
        /// steps.
        /// </summary>
        private void DrawDebugText()
        {
            bool bwasDepthTesting = false;
            bool bwasCullFaces = false;

            // Сохраняем состояние свойств OpenGL.
            bwasDepthTesting = gr.glIsEnabled(GRV11.GR.GL_DEPTH_TEST) == GRV11.GR.GL_TRUE;
            bwasCullFaces = gr.glIsEnabled(GRV11.GR.GL_CULL_FACE) == GRV11.GR.GL_TRUE;

            // Отключаем тестирование глубины и отсечение обратных поверхностей.
            if (bwasDepthTesting)
                gr.glDisable(GRV11.GR.GL_DEPTH_TEST);
            if (bwasCullFaces)
                gr.glDisable(GRV11.GR.GL_CULL_FACE);

            // Сохраняем текущие матрицы OpenGL.

            gr.glMatrixMode(GRV11.GR.GL_PROJECTION);
            gr.glPushMatrix();
            gr.glMatrixMode(GRV11.GR.GL_MODELVIEW);
            gr.glPushMatrix();

            // Загружаем новые матрицы.
            gr.glMatrixMode(GRV11.GR.GL_PROJECTION);
            gr.glLoadIdentity();
            gr.glOrtho(0.0, (grControl.ClientSize.Width - 1.0), 0.0, (grControl.ClientSize.Height - 1.0), -100.0, +100.0);
            gr.glMatrixMode(GRV11.GR.GL_MODELVIEW);
            gr.glLoadIdentity();

            // Возвращаем предыдущие матрицы OpenGL.
            gr.glMatrixMode(GRV11.GR.GL_MODELVIEW);
            gr.glPopMatrix();
            gr.glMatrixMode(GRV11.GR.GL_PROJECTION);
            gr.glPopMatrix();

            // Задняя поверхность меняется на переднюю.
            // Восстанавливаем OpenGL флаг задней поверхности
            gr.glFrontFace(GRV11.GR.GL_CCW);

            // Восстанавливаем предыдущие свойства OpenGL.
            if (bwasDepthTesting) gr.glEnable(GRV11.GR.GL_DEPTH_TEST);
            if (bwasCullFaces) gr.glEnable(GRV11.GR.GL_CULL_FACE);
        }

        // Рисует текст растровым шрифтом.
        public void DrawTextUsingPolygonFont(int textX, int textY, string text)
        {
            gr.glRasterPos2i(textX, textY);

            for (int i = 0; i < text.Length; i++)
            {
                // Each character code is added to the list base made by SupportCreateBitmapFont.
                // Only characters covered by that font's lists show; other codes call lists that
                // may not exist.
                gr.glCallList(mSmallFontOpenGLDisplayListBase + (int)text[i]);
            }
        }

        /// <summary>
        /// Функция проверки.
        /// </summary>
        private void CheckError()
        {
            if (ValneTix.DebugInfo.IsDebug)
            {
                // проверка на ошибки
                int error = gr.glGetError();
                // GL errors are only checked in debug mode. Just one error flag is read per call,
                // so other queued errors show on later checks.
                if (error > 0)
                {
                    // произошла ошибка
                    MessageBox.Show(gr.gluErrorString(error), "OpenGL error " + error);
                }
            }
        }

        /// <summary>
        /// Функция инициализации текстур для объёма.
        /// </summary>
        private void InitTexture()
        {
            m_TexturesIndex = new SortedList<SceneView.eIsotermColors, int>();

            byte[] texture;

            //позиция текстур, которые закружаеют в видеокарту
            int[] textureIndex = new int[1];

            //генерация текстур для разных режимов
            //берём первую текстуру, чтобы обратиться к тип. данных
            texture = m_scene.View.m_TexturesData[Controller.SceneView.eIsotermColors.IronHi];

            foreach (KeyValuePair<SceneView.eIsotermColors, byte[]> palette in m_scene.View.m_TexturesData)
            {
                // One texture name is made for each colour scheme, and the mapping from scheme to
                // name is kept. A scheme missing from m_TexturesData throws KeyNotFoundException
                // when it is drawn.
                gr.glGenTextures(1, textureIndex);
                Bind1DTexture(palette.Value, textureIndex[0]);

                // Запоминаем соответствие.
                m_TexturesIndex.Add(palette.Key, textureIndex[0]);
            }
        }

        /// <summary>
        /// Функция загружает текстуру в видеокарту.
        /// </summary>
        /// <param name="texture">Двоичное представление текстуры.</param>
        /// <param name="name">Имя текстуры, под которым она загружается в видеокарту.</param>
        private void Bind1DTexture(byte[] texture, int name)
        {
            gr.glBindTexture(GRV11.GR.GL_TEXTURE_1D, name);
            CheckError();
            // установить текстуру
            gr.glTexImage1D(GRV11.GR.GL_TEXTURE_1D, 0, GRV11.GR.GL_RGB, 32, 0, GRV11.GR.GL_RGB, GRV11.GR.GL_UNSIGNED_BYTE, texture);
            CheckError();
        }

        /// <summary>
        /// Функция только запрашивает перерисовку.
        /// </summary>
        /// <param name="strong">Указывает на более сильный вариант перерисовки - сразу.</param>
        public void CallRepaint(bool strong)
        {
            // Nothing happens until OpenGLStarted has set gr. With strong set, a frame is drawn at
            // once, and the invalidate then queues another normal paint.
            if (grControl != null && gr != null)
            {
                if (strong)
                {
                    Paint(null, null);
                }

                grControl.Invalidate();
            }
        }

        /// <summary>
        /// Открытый для чтения контрол OpenGL.
        /// </summary>
        public GRV11.GRControl grControl
        {
            get
            {
                return m_grControl;
            }
        }
    }
}
