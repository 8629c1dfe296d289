/*
 * Draws the map on panel1 each time the panel is painted. It works out a world-to-screen scale and
 * offset from the map extent, the zoom factor scalaXY (1 means the whole sheet) and the scroll
 * bars. It then draws into an off-screen BufferedGraphics buffer, in order, the line symbols,
 * texts, point symbols, area borders and fills, the grid and any selection marks, and copies the
 * buffer onto the panel at the end. World points map as (X−Xmin)·scalaX+Xoff and
 * (Y−Ymin)·scalaY+Yoff, with scalaY negative so that larger Y is drawn higher. The style strings
 * of each symbol are parsed again on every paint. The flag attesaFlag lets only one paint draw at
 * a time, and a paint also refreshes the title and scale text boxes and may open a line-selection
 * dialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace TorbeVia{
    public partial class ViewQ : Form
        {
        /// <summary>
        /// Keeps its state in ViewQ fields that outlive the call, among them Xoff, Yoff, scalaX,
        /// scalaY, scalaIniziale, buffer and the saved scroll positions.
        /// </summary>
        private void panel1_Paint(Object sender, System.Windows.Forms.PaintEventArgs e){
        // While readViewQ is 0 the paint returns at once, before the guard flag, the cursor or the
        // buffer are touched.
        if(readViewQ==0){
            return;
         }
         int ww=panel1.Size.Width;
         int wh=panel1.Size.Height;
        
        if(FormIniz.opzione_debug==1){
            FormIniz.track_oper(" panel1_Paint","inizio");
         }
        
        
        // When callOpenUnione is 1, openUnione runs first. A positive result ends this paint with
        // nothing drawn. Any other result turns the hatching option off, which hides the three
        // area codes toggled further down.
        if(UnioneDialog.callOpenUnione==1){
             int ij=openUnione();
             if(ij>0){
                return;
              }
              else{
                   FormIniz.opzione_tratteggio=0;
                   }
             }
        
        
        // flagCursor selects the cursor: 0 gives the default, 1 an up arrow and 2 a cross. Any
        // other value leaves the cursor as it was.
        if(flagCursor==0){
               this.Cursor=Cursors.Default;
               }
        if(flagCursor==1){
               this.Cursor=Cursors.UpArrow;
               }
        
        if(flagCursor==2){
               this.Cursor=Cursors.Cross;
               }
       
        // drawMapQ is 1 while the map is being drawn and goes back to 0 near the end of a paint
        // that completes.
        drawMapQ=1;
        // Style strings are cut at their first '/' before they are split, so in practice only the
        // comma separates fields here.
        char[] chSep={',','/'};
        string[] words;
        // Parsing with the en-US number format makes '.' the decimal separator whatever the user's
        // culture, so "0.5" always reads as one half.
        System.Globalization.NumberFormatInfo nfo = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
        // attesaFlag keeps paints from running on top of each other. The first paint sets it and
        // starts the waiting thread, and any paint that arrives while it is set returns at once.
        // It is cleared at the end of the method, and by the finally when drawing throws.
        if(attesaFlag==0){
             attesaFlag=1;
             System.Threading.Thread threadA=new System.Threading.Thread(ThreadProcSafe);
             threadA.Start();
             }
        else{
             return;
             }
        try{
        int x=Xmax-Xmin;
        int y=Ymax-Ymin;
        float fattoreScala=0;
        string str=string.Empty;
         // On the first paint after a zoom rectangle ES1_PA–ES1_PB is set, the zoom makes the
         // rectangle fill 90% of the view along its tighter side. Example: a 1000×800 extent and a
         // 200×100 rectangle give ratios 5 and 8; the smaller, 5, times 0.9 sets scalaXY to 4.5.
         if(bES1 && (bES1_first==true)){
                  int largEs1=ES1_PB.X-ES1_PA.X;
                  int altEs1=ES1_PB.Y-ES1_PA.Y;
                  float scalaXDum=((float)x)/largEs1;
                  float scalaYDum=((float)y)/altEs1;
                  if(scalaXDum<scalaYDum){
                      scalaXY=scalaXDum;
                      }
                  else{
                      scalaXY=scalaYDum;
                      }
                  scalaXY=0.9F*scalaXY;
      // calcolo scala iniziale
         float yDimFoglio=0.298979F*wh;
         // scalaIniziale becomes y·1000 divided by 0.298979 times the panel height, truncated to
         // an int. Zoomed paints divide it by scalaXY for the scale text and for the text and
         // symbol size factor.
         fattoreScala=(y*1000F)/yDimFoglio;
         scalaIniziale=(int)fattoreScala;
         }
     
        float ScrollVbarPar=0;
        float ScrollHBarPar=0;
        
        // Any zoom other than 1 shows both scroll bars. The thumb size is 100/scalaXY rounded, and
        // the code treats 100 minus that as the top of the travel. Example: scalaXY 4 gives
        // LargeChange 25 and a travel of 75 in ScrollVbarPar and ScrollHBarPar. At zoom 1 both
        // travels stay 0 and the shift computed below goes unused.
        if(scalaXY!=1){
            vScrollBar1.Visible=true;
            hScrollBar1.Visible=true;
            float fact1=100/scalaXY;
            vScrollBar1.LargeChange=(int)Math.Round(fact1,0);
            // The bar positions are first restored from oldX and oldY, then overwritten only on
            // the first zoomed paint.
            vScrollBar1.Value=oldY;
            ScrollVbarPar=100-vScrollBar1.LargeChange;
            hScrollBar1.LargeChange=(int)Math.Round(fact1,0);
            hScrollBar1.Value=oldX;
            ScrollHBarPar=100-hScrollBar1.LargeChange;
            
            // On the first zoomed paint the bars are placed so the rectangle is in view. The
            // vertical value is the room above the rectangle divided by all the free room, scaled
            // to the travel. Example: Ymax−PB.Y of 300, y of 800 and a rectangle height of 100
            // give 300·75/700, truncated to 32.
            if(bES1 && (bES1_first==true)){
               float enne1=Ymax-ES1_PB.Y;
               float mm1=y- ES1_PB.Y+ES1_PA.Y;
               int grad= (int)((enne1*ScrollVbarPar)/mm1);
               
               vScrollBar1.Value=grad;
               
              float enne2=ES1_PA.X-Xmin;
              float mm2=x- ES1_PB.X+ES1_PA.X;
              grad= (int)((enne2*ScrollHBarPar)/mm2);
               hScrollBar1.Value=grad;
               
               
               // The computed positions are saved to oldX/oldY and newX/newY. Clearing bES1_first
               // makes the rectangle fit run only once for each zoom request.
               oldX=hScrollBar1.Value;
               oldY=vScrollBar1.Value;
               newX=oldX;
               newY=oldY;
               
               bES1_first=false;
                }
              
               
            
            }
           
         // The hatching option shows or hides every area symbol whose code contains one of these
         // three codes. Point symbols whose code contains 3P000AL are hidden on every paint.
         if(FormIniz.opzione_tratteggio==1){
          for(int ii=0;ii<nSimbA;ii++){
               if(vectA[ii].codice.Contains("1A000IS")){vectA[ii].visib=1;}
               if(vectA[ii].codice.Contains("1A000GH")){vectA[ii].visib=1;}
               if(vectA[ii].codice.Contains("1A000RO")){vectA[ii].visib=1;}
               }
          }
          else{
          for(int ii=0;ii<nSimbA;ii++){
               if(vectA[ii].codice.Contains("1A000IS")){vectA[ii].visib=0;}
               if(vectA[ii].codice.Contains("1A000GH")){vectA[ii].visib=0;}
               if(vectA[ii].codice.Contains("1A000RO")){vectA[ii].visib=0;}
               }
          }
          for(int ii=0;ii<nSimbP;ii++){
              if(vectP[ii].codice.Contains("3P000AL")){vectP[ii].visib=0;}
              }  
          
          
    // attivazione del backbuffer
        if(buffer!=null){
            buffer.Dispose();
            buffer=null;
            }
        
      
      Rectangle buffRect=new Rectangle(0,0,ww,wh);
      buffer=bufferContext.Allocate(e.Graphics,buffRect);
      buffer.Graphics.FillRectangle(Brushes.White,buffRect);
      
      dc0=panel1.CreateGraphics();
      Point minimo=new Point();
      Point massimo=new Point();
      minimo.X=0;
      minimo.Y=0;
      massimo.X=panel1.Size.Width;
      massimo.Y=panel1.Size.Height;
      Region clipRegion =new Region(new Rectangle(minimo.X,minimo.Y,
      massimo.X,massimo.Y));
      
      
      // The base scale fits the whole extent into the panel, using the smaller of the width and
      // height ratios, times the zoom. Example: an 800×600 panel and a 1000×500 extent give 0.8
      // and 1.2, so 0.8; at scalaXY 4.5 it becomes 3.6. scalaY takes the negative so that world Y
      // grows upward on screen.
      scalaX=((float)(massimo.X-minimo.X))/((float)x);
      scalaY=((float)(massimo.Y-minimo.Y))/((float)y);
      float scala;
      if(scalaX<scalaY){
          scala=scalaX;
          }
      else{
          scala=scalaY;
          }
      scala=scalaXY*scala;
      scalaX=scala;
      scalaY=-scala;
     
      buffer.Graphics.Clip=clipRegion;
      // During a selection, drawing is clipped to RcDraw so only that rectangle gets redrawn.
      // Mode 1 clips only while the point ctx lies inside the panel. The handles of a line vertex,
      // a text or a symbol (2, 3, 4) draw the whole map: RcDraw is then the empty rectangle of the
      // click, and a dropped handle's item shows at its new place.

      if((Select_flag==1) && (panel1.Contains(ctx))){
          buffer.Graphics.Clip=new Region(RcDraw);
          }
    
          
          
      buffer.Graphics.Clear(Color.White);
      Pen p1=new Pen(Color.Black,1);
      float valY=vScrollBar1.Value;
      float valX=hScrollBar1.Value;
      Size shift=new Size(0,0);
      // The pan shift moves the drawing left and up in proportion to the bar value. At 0 there is
      // no shift; at the top of the travel the shift is the whole overflow, which is the scaled
      // map size less 90% of the panel width (94% of its height). Example: a scaled width of 2880
      // and a panel of 800 give deltaX 2160; a value of 25 out of 75 shifts by −720 pixels.
      float deltaX=scalaX*x-0.9F*panel1.Size.Width;
      float temp=deltaX*valX;
      shift.Width=-(int)(temp/ScrollHBarPar);
      float deltaY=-scalaY*y-0.94F*panel1.Size.Height;
      temp=deltaY*valY;
      shift.Height=-(int)(temp/ScrollVbarPar);
      
    // At zoom 1 the frame is centred. Xoff is half the spare width, and Yoff, the screen Y of
    // Ymin, is the panel's middle plus half the scaled map height. Heights use scalaX because
    // scalaY is negative.
    if(scalaXY==1){   
      Xoff=(massimo.X+minimo.X-(int)(x*scalaX))/2;
      Yoff=(massimo.Y-panel1.Height/2+(int)(y*scalaX)/2);
      Rectangle r2=new Rectangle(Xoff,Yoff-(int)(y*scalaX),(int)(x*scalaX),(int)(y*scalaX));
    buffer.Graphics.DrawRectangle(p1,r2);
     
      // After the frame is drawn, Xoff and Yoff move by the scaled corner differences
      // vert[1].X−vert[0].X and vert[0].Y−vert[3].Y. Every item drawn after this uses the moved
      // origin, and Xtrans and Ytrans are set to 0.
      double qq;
      qq=vert[1].X-vert[0].X;
      Xoff=Xoff-(int)(qq*scalaX);
      qq=vert[0].Y-vert[3].Y;
      Yoff=Yoff+(int)(qq*scalaX);
      
      Xtrans=0;
      Ytrans=0;
      
      }
      else{
      
      // When zoomed, the origin comes from the scroll shift, and Yoff adds (scalaXY−1) panel
      // heights. Example: scalaXY 4.5 with a 600-pixel panel adds 2100 pixels.
      Xoff=shift.Width+minimo.X;
      Yoff=shift.Height+massimo.Y+(int)((scalaXY-1)*panel1.Height);
      Rectangle r2=new Rectangle(Xoff,Yoff-(int)(y*scalaX),(int)(x*scalaX),(int)(y*scalaX));
      buffer.Graphics.DrawRectangle(p1,r2);
      }
      
      // danno provides the special renderings scarpata, limiteDiBosco, arenile1 and roccia, each
      // of which draws into buffer.
      Scarpata1 danno=new Scarpata1();
    
      // This translation and the map rotation alpha apply to every line, text, point and area
      // until the reset after the selection marks. Rotated items put back only the rotation after
      // their own ResetTransform.
      buffer.Graphics.TranslateTransform(Xtrans,Ytrans);

      buffer.Graphics.RotateTransform(alpha);

          // Line shapes are skipped when modifica is 2, 5 or 7, when they have a single vertex, or
          // when their vectS symbol is unselected or hidden. pntpL is the first of the shape's
          // nVertices consecutive points in PL.
          for(int jj=0;jj<nShapes;jj++){
               if(vectShapes[jj].modifica==2){continue;}
               if(vectShapes[jj].modifica==5){continue;}
               if(vectShapes[jj].modifica==7){continue;}
               int nv=vectShapes[jj].nVertices;
               if(nv==1){continue;}
              
               int pp=vectShapes[jj].pntpL;
               int ii=vectShapes[jj].pntSimb;
               if((vectS[ii].selected==0) || (vectS[ii].visib==0)){continue;}
               
               string pSt;
               pSt=vectS[ii].codice;
               bool toLine=false;
               // Symbols whose code contains 6L000LE are drawn as straight segments. All other
               // line symbols go through DrawCurve, a cardinal spline through the points.
               if(pSt.Contains("6L000LE")){
                   toLine=true;
                   }
                Color tipColor=vectS[ii].icolor;
                string tiptrat=vectS[ii].tratto;
                int penType=vectS[ii].penType;
                float tipRagg=0;
                float pattern=0;
                float barb_length=0;
                string []estrai;
                int nj;
                float []dash_pattern=new float[2];
                dash_pattern[0]=0;
                dash_pattern[1]=0;
                // Each penType reads its fields by position from tratto before the first '/'.
                // Types 1, 40 and 41 hold only the width. Types 11–13 hold dash on, dash off, barb
                // length and width. Type 26 puts a pattern length before the barb, with the width
                // fifth. Types 33, 43, 44 and 60 hold dash on, dash off and width. Type 38 holds
                // pattern, barb and width. Types 5 and 42 hold the width first. Example: type 43
                // with "3,2,0.5/" gives dashes 3 and 2 and a width of 0.5.
                switch(penType){
                      case 1:
                      // A tratto with no '/' makes IndexOf return −1 and Substring throw. The
                      // exception leaves the method once the finally has cleared attesaFlag, so
                      // that paint renders nothing.
                      nj=tiptrat.IndexOf('/');
                      tipRagg=Single.Parse(tiptrat.Substring(0,nj),nfo);
                      break;
                      case 11:
                      case 12:
                      case 13:
                      nj=tiptrat.IndexOf('/');
                      estrai=tiptrat.Substring(0,nj).Split(chSep);
                      tipRagg=Single.Parse(estrai[3],nfo);
                      dash_pattern[0]=Single.Parse(estrai[0],nfo);
                      dash_pattern[1]=Single.Parse(estrai[1],nfo);
                      barb_length=Single.Parse(estrai[2],nfo);
                      break;
                      case 26:
                      //4-10-1-7-500/
                      nj=tiptrat.IndexOf('/');
                      estrai=tiptrat.Substring(0,nj).Split(chSep);
                      tipRagg=Single.Parse(estrai[4],nfo);
                      dash_pattern[0]=Single.Parse(estrai[0],nfo);
                      dash_pattern[1]=Single.Parse(estrai[1],nfo);
                      pattern=Single.Parse(estrai[2],nfo);
                      barb_length=Single.Parse(estrai[3],nfo);
                      break;
                      case 33:
                      //9-2-2/
                      nj=tiptrat.IndexOf('/');
                      estrai=tiptrat.Substring(0,nj).Split(chSep);
                      dash_pattern[0]=Single.Parse(estrai[0],nfo);
                      dash_pattern[1]=Single.Parse(estrai[1],nfo);
                     tipRagg=Single.Parse(estrai[2],nfo);
                      
                      break;
                      case 38:
                      nj=tiptrat.IndexOf('/');
                      estrai=tiptrat.Substring(0,nj).Split(chSep);
                      tipRagg=Single.Parse(estrai[2],nfo);
                      pattern=Single.Parse(estrai[0],nfo);
                      barb_length=Single.Parse(estrai[1],nfo);
                      break;
                      case 40:
                      case 41:
                      nj=tiptrat.IndexOf('/');
                      tipRagg=Single.Parse(tiptrat.Substring(0,nj),nfo);
                      break;
                      case 5:
                      case 42:
                      nj=tiptrat.IndexOf('/');
                      estrai=tiptrat.Substring(0,nj).Split(chSep);
                      tipRagg=Single.Parse(estrai[0],nfo);
                      dash_pattern[0]=0;
                      break;
                      case 43:
                      case 44:
                      case 60:
                      nj=tiptrat.IndexOf('/');
                      estrai=tiptrat.Substring(0,nj).Split(chSep);
                      tipRagg=Single.Parse(estrai[2],nfo);
                      dash_pattern[0]=Single.Parse(estrai[0],nfo);
                      dash_pattern[1]=Single.Parse(estrai[1],nfo);
                      break;
                      // Any other pen type gets width 0, and the test below then skips the line.
                      default:
                      tipRagg=0;
                      break;
                      }
               // A width of 0, whether parsed or set by default, means the line is not drawn at
               // all.
               if(tipRagg==0){continue;}       
               Pen penna=new Pen(tipColor,tipRagg);
               Point [] pt=new Point[nv];
              
               // Dashes apply when the on-length is positive, except for type 12, whose dash
               // values go only to scarpata. GDI+ multiplies DashPattern entries by the pen width.
               if((penType!=12) && (dash_pattern[0]>0)){ // se linea punteggiata
                      penna.DashPattern=dash_pattern;
                       }
               // Each vertex maps to the screen as (world − min)·scale + offset, while pp walks
               // forward through PL.
               for(int kk=0;kk<nv;kk++){
                pt[kk].X=(int)((PL[pp].X-Xmin)*scalaX)+Xoff;   
                pt[kk].Y=(int)((PL[pp].Y-Ymin)*scalaY)+Yoff;
                
                
                pp=pp+1;
                }

                  // Types 11–13 are drawn entirely by scarpata and skip the normal line.
                  if((penType==11) || (penType==12) || (penType==13)){
                      danno.scarpata(penna,pt,tipRagg,dash_pattern[0],dash_pattern[1],barb_length,buffer,jj,penType);
                      continue;
                      }
                  // Type 38 redefines its dash as pattern on and barb−pattern off, so barb_length
                  // is the period. Example: pattern 2 and barb 5 give 2 on and 3 off, drawn as a
                  // curve.
                  if(penType==38){
                      dash_pattern[0]=pattern;
                       dash_pattern[1]=barb_length-pattern;
                       penna.DashPattern=dash_pattern;
                      buffer.Graphics.DrawCurve(penna,pt);
                      continue;
                      }

                    if(toLine){
                          buffer.Graphics.DrawLines(penna,pt);
                            }
                      else{
                         buffer.Graphics.DrawCurve(penna,pt);
                           }
                  // Type 26 draws its ordinary line first. When pattern is positive, limiteDiBosco
                  // then adds its marks over it.
                  if((penType==26) && (pattern>0)){ 
                      danno.limiteDiBosco(penna,pt,tipRagg,dash_pattern[0],dash_pattern[1],barb_length,pattern,buffer,jj);
                       }
               }
     // linea selezionata
     if((Select_flag>0) && (selected_linea>=0)){
        if(ElencoSentieri.inum==0){
            drawLinea2(selected_linea,1,buffer);
            }
         else{
        for(int jk=ElencoSentieri.inum,j=0;j<jk;j++){
           drawLinea2(ElencoSentieri.numSelez[j,0],1,buffer);
          }
         }
        }
       // rotazione +++ drowing TESTO
      float fTesto=1;
      // fTesto is the size factor for texts: 1 in the full view, and 5000 divided by the current
      // scale denominator when zoomed. Example: scalaIniziale 10000 and scalaXY 4 give 2500, so
      // texts are drawn at twice their size.
      if(scalaXY!=1){
          float scalaIni=scalaIniziale/scalaXY;
          fTesto=5000/(scalaIni);
          }
          
          // A text is skipped when its shape is unselected or has modifica 2, 5 or 7, or when its
          // vectT symbol is unselected or hidden.
          for(int jj=0;jj<nShapesT;jj++){
               if((vectShapesT[jj].selected==0) || (vectShapesT[jj].modifica==2) || (vectShapesT[jj].modifica==5) || (vectShapesT[jj].modifica==7)){continue;}
               int ii=vectShapesT[jj].pntSimb;
               if((vectT[ii].selected==0) || (vectT[ii].visib==0)){continue;}
               SolidBrush myBrush=new SolidBrush(vectT[ii].icolor);
               SolidBrush bBrush=new SolidBrush(Color.White);
               Font myFont=vectT[ii].iFont;
               float size=myFont.Size*fTesto;
               // A new Font at the scaled size takes the place of the symbol's own font for this
               // text.
               myFont = new Font(myFont.Name,size,myFont.Style,myFont.Unit);
               float ang=vectShapesT[jj].GMrotation;
               bool rotate=false;
               if(ang!=0){rotate=true;}
               
               Point pSchermo;
               pSchermo=new Point();
               // nBlank counts the runs of spaces in the trimmed text. Each word is then
               // drawn on its own, with a white backing box, moving along the text direction by
               // the word width plus the skipped spaces.
               char [] input=vectShapesT[jj].testo.Trim().ToCharArray();
               int nBlank=0;
               bool trovaBlank=true;
               foreach(char cc in input)
	               {
	               if((trovaBlank==true) && (cc==' ')){
                        nBlank=nBlank+1;
                        trovaBlank=false;
                        }
                        if(cc!=' '){trovaBlank=true;}
              }

               // pSchermo is the screen anchor of the text and moves forward after each word.
               pSchermo.X=(int)((vectShapesT[jj].XX.X-Xmin)*scalaX)+Xoff;   
               pSchermo.Y=(int)((vectShapesT[jj].XX.Y-Ymin)*scalaY)+Yoff;

              string blank=" ";
               
              // ww1, the width of one space in this font, is the advance added for each skipped
              // space.
              float ww1=buffer.Graphics.MeasureString(blank,myFont).Width;
              
              int start=0;
              int nBlankDopo=0;
              int len=input.Length;
              // Each pass handles one word. With no spaces the whole text is a single phrase;
              // otherwise the characters up to the next space are copied and start moves past that
              // space. Example: "AB  CD" with two spaces has nBlank 1. The first pass draws "AB",
              // skips both spaces with nBlankDopo 2, and advances by width("AB")+2·ww1 before
              // drawing "CD".
              for(int i=0;i<nBlank+1;i++){
                   string frase=string.Empty;
                   int j;
                   if(nBlank==0){
                       frase=new string(input);
                    }
                   if(nBlank>0){
                        j=start;
                        for(;j<len;j++){
                            if(input[j]==' '){break;}
                            }
                        int leng=j-start;
                        nBlankDopo=1;
                        char[] ch=new char[leng];
                        for(int jjj=0;jjj<leng;jjj++){
                            ch[jjj]=input[jjj+start];
                            }
                        start=j+1;
                        frase=new string(ch);
                        
               // This skips the rest of a run of spaces. nBlankDopo ends up as the number of
               // spaces after the word, and each one advances by the measured width of a single
               // space.
               while(start<len){
                        if(input[start]!=' '){break;}start++;
                       nBlankDopo=nBlankDopo+1;
                        }
                   
                       }
                      buffer.Graphics.MeasureString(frase,myFont);
                      // The white backing box runs from 0.6 of the phrase height above the anchor
                      // to 0.2 below it, and the text is drawn into the same box.
                      float bFrase=buffer.Graphics.MeasureString(frase,myFont).Width;
                      float hFrase=buffer.Graphics.MeasureString(frase,myFont).Height;
                      float transX=(float).6*hFrase;
                      float transY=(float).8*hFrase;
                   // A rotated word is drawn at the origin after translating to the anchor and
                   // rotating by −ang. The transform is then reset, and only the map rotation
                   // alpha is applied again.
                   if(rotate==true){
                      buffer.Graphics.TranslateTransform(pSchermo.X,pSchermo.Y);
                      buffer.Graphics.RotateTransform(-ang);
                      RectangleF r1=new RectangleF(0,-transX,bFrase,transY);
                      buffer.Graphics.FillRectangle(bBrush,r1);
                      buffer.Graphics.DrawString(frase,myFont,myBrush,r1);
                      buffer.Graphics.ResetTransform();
                      buffer.Graphics.RotateTransform(alpha);
                      // The anchor advances along the text direction, with ang in degrees turned
                      // into radians. X grows by the advance times cos, and Y shrinks by it times
                      // sin because screen Y points down. At ang 90 the next word sits straight
                      // above the previous one.
                      if(nBlank>0){ // if is a blank
                           double  gradRad=Math.PI*ang/180;
                           pSchermo.X=pSchermo.X+(int)((bFrase+nBlankDopo*ww1)*Math.Cos(gradRad));
                           pSchermo.Y=pSchermo.Y-(int)((bFrase+nBlankDopo*ww1)*Math.Sin(gradRad));
                           }
                       }
                       
                   if(rotate==false){
                       RectangleF r1=new RectangleF(pSchermo.X,(pSchermo.Y-transX)
                       ,bFrase,transY);
                       
                      buffer.Graphics.FillRectangle(bBrush,r1);
                      buffer.Graphics.DrawString(frase,myFont,myBrush,r1);
                      
                      // An unrotated word advances X by its width plus the skipped spaces.
                      if(nBlank>0){pSchermo.X=pSchermo.X+(int)(bFrase+nBlankDopo*ww1);}
                      }
                      }

                      
               }
           

             //Punti
             fTesto=1;
             // The same size factor as for texts is worked out again for point symbols.
             if(scalaXY!=1){
                 float scalaIni=scalaIniziale/scalaXY;
                 fTesto=5000/(scalaIni);
                 }
                 
             // Points are skipped as texts are, and also when the symbol type simbolo is 0.
             for(int jj=0;jj<nShapesP;jj++){
               if((vectShapesP[jj].selected==0) || (vectShapesP[jj].modifica==2) || (vectShapesP[jj].modifica==5) || (vectShapesP[jj].modifica==7)){continue;}
               int ii=vectShapesP[jj].pntSimb;
               if((vectP[ii].selected==0) || (vectP[ii].visib==0)){continue;}
               int TipoE=vectP[ii].simbolo;
               if(TipoE==0){continue;}
               Color colP=vectP[ii].icolor;
               float ang=-vectShapesP[jj].GMrotation;
               bool rotate=false;
               if(ang!=0){
                   rotate=true;
                   // Point angles are negated. Only bitmap symbols (types below 61) get the extra
                   // 90 degrees.
                   if(TipoE<61){ang=ang+90;}
                   }
               
               // Only type 55 takes a size here: the shape's dimensione, or the symbol's
               // dimensione when that is 0, read as a percentage. Example: 150 gives fact 1.5.
               // Types above 60 read the same values again below.
               float fact=1;
               if(TipoE==55){
                   fact=vectShapesP[jj].dimensione;
                   if(fact==0){fact=vectP[ii].dimensione;}
                   fact=fact/100;
                   }
               Point pSchermo;
               pSchermo=new Point();
               pSchermo.X=(int)((vectShapesP[jj].XX.X-Xmin)*scalaX)+Xoff;   
               pSchermo.Y=(int)((vectShapesP[jj].XX.Y-Ymin)*scalaY)+Yoff;
                    // Types 2 to 60 are bitmap symbols loaded from bitmapFolder plus the symbol's
                    // file name, and type 55 may use a per-shape image instead. Nothing is loaded
                    // when the symbol's file name is empty.
                    if((TipoE>1) && (TipoE<=60)){
                        int larg=0;
                        int alt=0;
                       
                        string filename=vectP[ii].fileName.Trim();
                        if(!string.IsNullOrEmpty(filename)){
                           if((TipoE==55) && (!string.IsNullOrEmpty(vectShapesP[jj].immagine))){
                               filename=vectShapesP[jj].immagine;
                               }
                           string path=FormIniz.bitmapFolder+filename;
                           string parametri=vectP[ii].paramSimb;
                           int nj;
                           // For types 5, 14, 22, 38, 39 and 55 the width and height come from
                           // paramSimb before its first '/'. For the other bitmap types both stay
                           // 0.
                           switch(TipoE){
                            case 5:
                            case 14:
                            case 22:
                            case 38:                            
                            case 39:
                            case 55:
                            nj=parametri.IndexOf('/');
                            words=parametri.Substring(0,nj).Split(chSep);
                            larg=Int32.Parse(words[0]);
                            alt=Int32.Parse(words[1]);
                            break;
                            default:
                            break;
                            }
                           // The file is copied into a new Bitmap and the loaded Image is
                           // disposed, which releases the file that Image.FromFile keeps open. The
                           // colour of the pixel at (1,1) is the one made transparent.
                           Image aBitmap=Image.FromFile(path);
                           Bitmap oriImage=new Bitmap(aBitmap);
                           aBitmap.Dispose();
                           oriImage.MakeTransparent(oriImage.GetPixel(1,1));
                           int baseRaw=oriImage.Width;
                           float fact2=(float)oriImage.Height/baseRaw;
                           aBitmap=oriImage;
                           
                           // The width is scaled by fTesto and fact. The height is then replaced
                           // by the width times the bitmap's own height-to-width ratio, so the
                           // parsed height does not affect the result. Example: width 20, fTesto
                           // 2, fact 1 and a 64×32 bitmap give a 40×20 image.
                           larg=(int)(fTesto*larg*fact);
                           alt=(int)(fTesto*alt*fact);
                           alt=(int)(fact2*larg);
                           
                           // The image is centred on the anchor; a rotated image turns about the
                           // anchor.
                           if(rotate==true){
                               buffer.Graphics.TranslateTransform(pSchermo.X,pSchermo.Y);
                               buffer.Graphics.RotateTransform(ang);
                               Rectangle r2=new Rectangle(-larg/2,-alt/2,larg,alt);
                               buffer.Graphics.DrawImage(aBitmap,r2);
                               buffer.Graphics.ResetTransform();
                               buffer.Graphics.RotateTransform(alpha);
                               }
                          if(rotate==false){
                              Rectangle r2=new Rectangle(pSchermo.X-larg/2,pSchermo.Y-alt/2,
                                           larg,alt);
                              buffer.Graphics.DrawImage(aBitmap,r2);
                                   } 
                          oriImage.Dispose();
                         }
                        if (jj+1==selectedWaypoint){drawSquare1(pSchermo);}   // selectedWaypoint: indice+1, 0 nessuno
                        
                        }
                       
                        // Type 1 draws a 4-pixel circle whose top-left corner, not its centre,
                        // sits at the anchor.
                        if(TipoE==1){
                               Rectangle r2=new Rectangle(pSchermo.X,pSchermo.Y,4,4);
                               buffer.Graphics.DrawEllipse(p1,r2);
                            }
                         
                       // Types above 60 are vector symbols drawn in red. The first field of
                       // paramSimb is the pen width, and the second sets the size.
                       if(TipoE>60){
                       string parSimb1=vectP[ii].paramSimb;
                       colP=Color.Red;
                      fact=vectShapesP[jj].dimensione;
                      if(fact==0){fact=vectP[ii].dimensione;}
                      fact=fact/100;
                      int nj;int larg=0,alt=0;
                      switch(TipoE){
                       // Type 61 is a segment of half-length alt through the anchor, turned by
                       // grad, which is −ang in radians and so equals the shape's rotation.
                       // DrawCurve through two points gives a straight segment.
                       case 61://xdistanza
                               nj=parSimb1.IndexOf('/');
                               
                               words=parSimb1.Substring(0,nj).Split(chSep);
                               larg=Int32.Parse(words[0],nfo);
                               alt=Int32.Parse(words[1],nfo);
                               int nVert=2;
                               Pen p3=new Pen(colP,larg);
                               Point [] ptxx=new Point[nVert];
                               ptxx[0].X=-alt;
                               ptxx[0].Y=0;
                               ptxx[1].X=alt;
                               ptxx[1].Y=0;
                               double grad=-(ang*Math.PI)/180;
                               Point [] ptxx1=new Point[nVert];
                               ptxx1[0].X=(int)(ptxx[0].X*Math.Cos(grad))+pSchermo.X;
                               ptxx1[0].Y=(int)(ptxx[0].X*Math.Sin(grad))+pSchermo.Y;
                               ptxx1[1].X=(int)(ptxx[1].X*Math.Cos(grad))+pSchermo.X;
                               ptxx1[1].Y=(int)(ptxx[1].X*Math.Sin(grad))+pSchermo.Y;
                                  buffer.Graphics.DrawCurve(p3,ptxx1);
                           break;
                           // Type 62 is two strokes of half-length alt crossing at the anchor, one
                           // slanted by angCroce above the horizontal and one below. Rotated
                           // crosses use the graphics transform; unrotated ones add the anchor to
                           // each point.
                           case 62://croce
                               int nj1=parSimb1.IndexOf('/');
                               words=parSimb1.Substring(0,nj1).Split(chSep);
                               larg=Int32.Parse(words[0],nfo);
                               alt=Int32.Parse(words[1],nfo);
                                     
                               int nVert1=2;
                               Pen p4=new Pen(colP,larg);
                               double angCroce=0.5235987755982988;
                                   int dimCroce1=alt;
                                   Point [] ptx1=new Point[nVert1];
                               if(rotate){
                                   ptx1[0].X=-(int)(dimCroce1*Math.Cos(angCroce));
                                   ptx1[0].Y=(int)(dimCroce1*Math.Sin(angCroce));
                                   ptx1[1].X=(int)(dimCroce1*Math.Cos(angCroce));
                                   ptx1[1].Y=-(int)(dimCroce1*Math.Sin(angCroce));
                                   buffer.Graphics.TranslateTransform(pSchermo.X,pSchermo.Y);
                                   buffer.Graphics.RotateTransform(ang);
                                   buffer.Graphics.DrawLines(p4,ptx1);
                                   
                                   ptx1[0].X=-(int)(dimCroce1*Math.Cos(angCroce));
                                   ptx1[0].Y=-(int)(dimCroce1*Math.Sin(angCroce));
                                   ptx1[1].X=(int)(dimCroce1*Math.Cos(angCroce));
                                   ptx1[1].Y=(int)(dimCroce1*Math.Sin(angCroce));
                                   
                                   buffer.Graphics.DrawLines(p4,ptx1);
                                   buffer.Graphics.ResetTransform();
                                   buffer.Graphics.RotateTransform(alpha);
                                  }
                                  else{
                                   ptx1[0].X=-(int)(dimCroce1*Math.Cos(angCroce))+pSchermo.X;
                                   ptx1[0].Y=(int)(dimCroce1*Math.Sin(angCroce))+pSchermo.Y;
                                   ptx1[1].X=(int)(dimCroce1*Math.Cos(angCroce))+pSchermo.X;
                                   ptx1[1].Y=-(int)(dimCroce1*Math.Sin(angCroce))+pSchermo.Y;
                                   buffer.Graphics.DrawLines(p4,ptx1);
                                   
                                   ptx1[0].X=-(int)(dimCroce1*Math.Cos(angCroce))+pSchermo.X;
                                   ptx1[0].Y=-(int)(dimCroce1*Math.Sin(angCroce))+pSchermo.Y;
                                   ptx1[1].X=(int)(dimCroce1*Math.Cos(angCroce))+pSchermo.X;
                                   ptx1[1].Y=(int)(dimCroce1*Math.Sin(angCroce))+pSchermo.Y;
                                   
                                   buffer.Graphics.DrawLines(p4,ptx1);
                                   }
                           break;
                           // Type 63 is a closed eight-point outline with its tip at the anchor.
                           // It has a head 1.5·alt1 long and 2·alt1 high, and a shaft about a
                           // third as high that reaches back to −lung1, all sized by fact.
                           // Example: alt 10, lungAsta 40 and fact 1 put the head corners at (−15,
                           // ±10) and the shaft end at x −40.
                           case 63://bandiera
                               nj=parSimb1.IndexOf('/');
                               words=parSimb1.Substring(0,nj).Split(chSep);
                               larg=Int32.Parse(words[0],nfo);
                               alt=Int32.Parse(words[1],nfo);
                               int lungAsta=Int32.Parse(words[2],nfo);
                               double lung1=fact*lungAsta;
                               int nVert2=8;
                               Pen p5=new Pen(colP,larg);
                               Point [] ptx2=new Point[nVert2];
                               double alt1=fact*alt;
                               ptx2[0].X=0;
                               ptx2[0].Y=0;
                               ptx2[1].X=-(int)(1.5*alt1);
                               ptx2[1].Y=-(int)alt1;
                               ptx2[2].X=-(int)(1.5*alt1);
                               ptx2[2].Y=-(int)(0.333*alt1);
                               ptx2[3].X=-(int)lung1;
                               ptx2[3].Y=-(int)(0.333*alt1);
                               ptx2[4].X=-(int)lung1;
                               ptx2[4].Y=(int)(0.333*alt1);
                               ptx2[5].X=-(int)(1.5*alt1);
                               ptx2[5].Y=(int)(0.333*alt1);
                               ptx2[6].X=-(int)(1.5*alt1);
                               ptx2[6].Y=(int)alt1;
                               ptx2[7]=ptx2[0];
                               Point [] ptx3=new Point[nVert2];
                               if(rotate){
                                  buffer.Graphics.TranslateTransform(pSchermo.X,pSchermo.Y);
                                  buffer.Graphics.RotateTransform(ang);
                                  buffer.Graphics.DrawLines(p5,ptx2);
                                  buffer.Graphics.ResetTransform();
                                  buffer.Graphics.RotateTransform(alpha);                                  
                                  
                                  }
                                  else{for(int k=0;k<nVert2;k++){
                                 
                                 ptx3[k].X=ptx2[k].X+pSchermo.X;
                                 ptx3[k].Y=ptx2[k].Y+pSchermo.Y;
                                 }
                                 buffer.Graphics.DrawLines(p5,ptx3);
                                 }
                           break;
                       // Type 64 is an ellipse centred on the anchor, fact·alt wide and
                       // fact·altParam high, drawn with pen width larg.
                       case 64: //cerchio
                               int nj3=parSimb1.IndexOf('/');
                               
                               words=parSimb1.Substring(0,nj3).Split(chSep);
                               larg=Int32.Parse(words[0],nfo);
                               alt=Int32.Parse(words[1],nfo);
                               int altParam=Int32.Parse(words[2],nfo);
                               int largCerchio=(int)(fact*alt);
                               int altCerchio=(int)(fact*altParam);
                               Pen p6=new Pen(colP,larg);
                               Point ptxx3=new Point(pSchermo.X-largCerchio/2,
                                       pSchermo.Y-altCerchio/2);
                               if(rotate){
                               buffer.Graphics.TranslateTransform(pSchermo.X,pSchermo.Y);
                               buffer.Graphics.RotateTransform(ang);
                               Rectangle r2=new Rectangle(-largCerchio/2,-altCerchio/2,largCerchio,altCerchio);
                                 buffer.Graphics.DrawEllipse(p6,r2);
                                 buffer.Graphics.ResetTransform();
                                 buffer.Graphics.RotateTransform(alpha);
                                 }
                                 else{
                                 Rectangle r2=new Rectangle(ptxx3.X,ptxx3.Y,largCerchio,altCerchio);
                                 buffer.Graphics.DrawEllipse(p6,r2);
                                 }
                           break;
                           default:break;
                         }
                      }
                    }
    
            // PERIMETRO
         for(int jj=0;jj<nShapesA;jj++){
               int nv=vectShapesA[jj].nVertices;
               
               int prA=vectShapesA[jj].pntPA;
               int nParts=vectShapesA[jj].nParts;
               int[] prtA=new int[nParts+1];
               if(nParts==1){
                   prtA[0]=0;
                   prtA[1]=nv;
                   }
                else{   
                words=vectShapesA[jj].Parts_string.Split(chSep);
                for(int j=0;j<nParts;j++){
                     prtA[j]=Int32.Parse(words[j]);
                     }
                  prtA[nParts]=nv;   
                  }
                int ii=vectShapesA[jj].pntSimb;
               
               // Areas are skipped on the same selection, modifica and visibility rules as lines.
               if((vectA[ii].selected==0) || (vectShapesA[jj].modifica==2) || (vectShapesA[jj].modifica==5) || (vectShapesA[jj].modifica==7) || (vectA[ii].visib==0)){continue;}
                string pSt;
               pSt=vectA[ii].codice;
               bool toLine=false;
               // Area codes listed here draw their border as straight segments, and all others as
               // curves.
               if(pSt.Contains("4A000ED")){
                   toLine=true;
                   }
               if(pSt.Contains("4A000TE")){
                   toLine=true;
                   }
               if(pSt.Contains("4A000IN")){
                   toLine=true;
                   }
               if(pSt.Contains("4A000CU")){
                   toLine=true;
                   }
               if(pSt.Contains("4A000AF")){// ORLO 
                   toLine=true;
                   }
               if(pSt.Contains("4A000SM")){// LIMITE AREA STATO MAGGIORE 
                   toLine=true;
                   }
               if(pSt.Contains("4A000BA")){// LIMITE AREA BARE GROUND
                   toLine=true;
                   }
               
                Color tipColor=vectA[ii].icolor;
                int codPen=vectA[ii].codice_bordo;
                string tiptrat=vectA[ii].bordo;
                float [] dash_pattern=new float[2];
                float tipRagg=0;
                int n;
                // codice_bordo 1 reads only the width, and 5 reads dash on, dash off and width.
                // Any other code, or a width of 0, skips the whole area, its fill included.
                switch(codPen){
                      case 1:
                      n=tiptrat.IndexOf('/');
                      tipRagg=Single.Parse(tiptrat.Substring(0,n),nfo);
                      break;

                      case 5:
                      n=tiptrat.IndexOf('/');
                      words=tiptrat.Substring(0,n).Split(chSep);
                      tipRagg=Single.Parse(words[2],nfo);
                      dash_pattern[0]=Single.Parse(words[0],nfo);
                      dash_pattern[1]=Single.Parse(words[1],nfo);
                      break;
                      default:
                      tipRagg=0;
                      break;
                      }
                
                if(tipRagg==0){continue;}
                
                Pen penna=new Pen(tipColor,tipRagg);
                
                if(dash_pattern[0]>0){penna.DashPattern=dash_pattern;}
                // Each part is drawn on its own, starting at pntPA plus its offset, and parts with
                // a single point are skipped.
                for(int j=0;j<nParts;j++){
                    prA=vectShapesA[jj].pntPA+prtA[j];
                    int nv1=prtA[j+1]-prtA[j];
                    if(nv1==1){continue;}
                    Point[] pt=new Point[nv1];
                    
                   for(int k=0;k<nv1;k++){
                   pt[k].X=(int)((PA[prA].X-Xmin)*scalaX)+Xoff;   
                   pt[k].Y=(int)((PA[prA].Y-Ymin)*scalaY)+Yoff;
                    prA=prA+1;
                    }
                    if(toLine){
                         buffer.Graphics.DrawLines(penna,pt);
                         }
                    else{
                         buffer.Graphics.DrawCurve(penna,pt);
                         }
                    }
               // campitura... 
                codPen=vectA[ii].codice_camp;
                if(codPen==0){continue;}
                string caM=vectA[ii].campitura;
                switch(codPen){
                      case 1:
                      int n1=caM.IndexOf('/');
                      words=caM.Substring(0,n1).Split(chSep);
                      tipRagg=Single.Parse(words[2],nfo);
                      dash_pattern[0]=Single.Parse(words[0],nfo);
                      dash_pattern[1]=Single.Parse(words[1],nfo);
                      float delta=Single.Parse(words[3],nfo);
                      float beta1=Single.Parse(words[4],nfo);
                      penna.Width=tipRagg;
                      int colore=0;
                      danno.arenile1(buffer,penna,nv,dash_pattern[0],
                      dash_pattern[1],delta,beta1,jj,colore);
                      break;
                      case 2: // sk rock  
                      int n2=caM.IndexOf('/');
                      words=caM.Substring(0,n2).Split(chSep);
                      dash_pattern[0]=Single.Parse(words[0],nfo);
                      dash_pattern[1]=Single.Parse(words[1],nfo);
                      tipRagg=Single.Parse(words[2],nfo);
                      beta1=Single.Parse(words[3],nfo);
                      delta=Single.Parse(words[4],nfo);
                      Pen punta=new Pen(tipColor,tipRagg);
                      int colore1=0;
                      danno.roccia(buffer,punta,nv,dash_pattern[0],dash_pattern[1],
                     delta,beta1,jj,colore1);
                      break;
                      default:
                      tipRagg=0;
                      break;
                      }
              
            }    
          
          
       // In selection mode 1 the selected area is drawn again over all the areas.
       if(Select_flag==1){
            drawArea(selected_area,0);
              }   
 
              
          // Grid lines use a pen of width 0.2.
          p1.Width=0.2F;
         
        // retic holds up to 20 grid positions, and each loop stops at its first coordinate equal
        // to 0. Vertical lines at the retic X values run between the screen Y of vert[0] and
        // vert[1], and any that fall outside the frame's left or right edge are skipped.
        int fWidth=Xoff+(int)(x*scalaX);
        for(int j=0;j<20;j++){
              if(retic[j].X==0){break;}
              float xPixel=((retic[j].X-Xmin)*scalaX)+Xoff;
              if((xPixel<Xoff) || (xPixel>fWidth)){continue;}
              float yPixel1=(vert[0].Y-Ymin)*scalaY+Yoff;
              float xPixel1=xPixel;
              float yPixel2=(vert[1].Y-Ymin)*scalaY+Yoff;
              buffer.Graphics.DrawLine(p1,xPixel,yPixel1,
                  xPixel1,yPixel2);
            }
         // Horizontal lines span the frame width. They are skipped above the frame top or within
         // 17 pixels of the panel bottom.
         float yHeight=Yoff-(int)(y*scalaX);
         for(int j=0;j<20;j++){
              if(retic[j].Y==0){break;}
              float yPixel=(retic[j].Y-Ymin)*scalaY+Yoff;
              if((yPixel<yHeight) || (yPixel>(wh-17))){continue;}
              float xPixel1=Xoff;
              float xPixel2=fWidth;
              float yPixel2=yPixel;
              buffer.Graphics.DrawLine(p1,xPixel1,yPixel,
                  xPixel2,yPixel2);
            }

             // Mode 3 outlines the four PointSelect corners as a closed polygon and fills a black
             // RectSelect-sized handle at each one. The handles sit above-right of the first
             // corner, below-right of the second, below-left of the third and above-left of the
             // fourth.
             if(Select_flag==3){  // evidenziazione 4 vertici edificio
                Point[] points;
                        points = new Point[5];
                  
                  points[0].X=(int)((PointSelect[0].X-Xmin)*scalaX)+Xoff;   
                  points[0].Y=(int)((PointSelect[0].Y-Ymin)*scalaY)+Yoff;   
                  points[1].X=(int)((PointSelect[1].X-Xmin)*scalaX)+Xoff;   
                  points[1].Y=(int)((PointSelect[1].Y-Ymin)*scalaY)+Yoff;   
                  points[2].X=(int)((PointSelect[2].X-Xmin)*scalaX)+Xoff;   
                  points[2].Y=(int)((PointSelect[2].Y-Ymin)*scalaY)+Yoff;   
                  points[3].X=(int)((PointSelect[3].X-Xmin)*scalaX)+Xoff;   
                  points[3].Y=(int)((PointSelect[3].Y-Ymin)*scalaY)+Yoff;  
                  points[4]=points[0];
            
                      buffer.Graphics.DrawLines(p1,points);
                       RectSelect.X=points[0].X;
                       RectSelect.Y=points[0].Y-RectSelect.Height;
                       buffer.Graphics.DrawRectangle(p1,RectSelect);
                       SolidBrush drawBrush=new SolidBrush(Color.Black);
                       buffer.Graphics.FillRectangle(drawBrush,RectSelect);
                       RectSelect.X=points[1].X;
                       RectSelect.Y=points[1].Y;
                       buffer.Graphics.DrawRectangle(p1,RectSelect);
                       buffer.Graphics.FillRectangle(drawBrush,RectSelect);
                       RectSelect.X=points[2].X-RectSelect.Width;
                       RectSelect.Y=points[2].Y;
                       buffer.Graphics.DrawRectangle(p1,RectSelect);
                       buffer.Graphics.FillRectangle(drawBrush,RectSelect);
                       RectSelect.X=points[3].X-RectSelect.Width;
                       RectSelect.Y=points[3].Y-RectSelect.Height;
                       buffer.Graphics.DrawRectangle(p1,RectSelect);
                       buffer.Graphics.FillRectangle(drawBrush,RectSelect);
                       }

        buffer.Graphics.ResetTransform();
        buffer.Graphics.TranslateTransform(-Xtrans,-Ytrans);
        string titolo=string.Empty;
        // For a single file the title is the element name and IDtavol. For a union it joins the
        // nonempty fileUnione names with " / " and stops once noFilesSelected names are added.
        if(noFilesSelected==1){
            titolo=FormIniz.nameElement;
            titolo=titolo+"  -  "+IDtavol;
            }
         else{
         int ia1=0;
         for(int j=0;j<4;j++){
             string str1=UnioneDialog.fileUnione[j];
             if(str1!=string.Empty){
                 if(ia1>0){titolo=titolo+" / ";
                         }
             titolo=titolo+str1.Trim();
             ia1++;
             if(ia1==noFilesSelected){break;}
             }
            }
         }
      textBox1.Text=titolo;
          
    // yMetri is the panel height in pixels.
    float yMetri=massimo.Y-minimo.Y;
    
       fattoreScala=0;
       // In the full view the scale denominator is y·1000 divided by the panel height in
       // millimetres (pixels·25.4/DpiY) times 1.13, and it is stored as scalaIniziale. Example: y
       // 500 and a 600-pixel panel at 96 dpi give 158.75 mm, 179.39 after the factor, and "1 :
       // 2787". When zoomed, the denominator is scalaIniziale divided by scalaXY.
       if(scalaXY==1){
              float yDimFoglio=1.13F*yMetri*25.4F/buffer.Graphics.DpiY;
              
              fattoreScala=y*1000F/yDimFoglio;
              scalaIniziale=(int)fattoreScala;
        }
       else{
           fattoreScala=scalaIniziale/scalaXY;
           }
      int scalaIntera=(int)(fattoreScala);
      str="1 : ";
      str=str+scalaIntera.ToString();

      textBox2.Text=str;
      drawMapQ=0;
      // Panels 2 and 3 are invalidated after each map that is fully drawn, so they repaint after
      // this one.
      panel2.Invalidate();
      panel3.Invalidate();
      // Clearing attesaFlag before the dialog lets a repaint raised while the dialog is open draw,
      // instead of returning at the guard.
      attesaFlag=0;
         if(option_selected==4){
            // reset before the dialog: under Mono ShowDialog repaints the view, which would open it again
            option_selected=0;
            selected_point=-1;
            SelezLinea Formx = new SelezLinea();
            DialogResult ret = Formx.ShowDialog();
            // Once the dialog closes, the selection mode and cursor are reset, and the panel is
            // repainted only when the result is OK.
            Select_flag=0;
            tipo_selezione=0;
            this.Cursor=Cursors.Default;
            if(ret==DialogResult.OK)panel1.Invalidate();
            }
     // The back buffer reaches the screen only here, after any dialog has closed. attesaFlag is
     // cleared once more here, and again by the finally.
     buffer.Render(e.Graphics);
     attesaFlag=0;
        }
        finally{
             attesaFlag=0;
             }
  }        
  }// chiusura classe ViewQ

  }
